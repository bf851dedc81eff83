/*
 * Groups a main gun with extra guns that fire together as one step of a firing sequence. shoot
 * fires the main gun if set, then every listed gun, then passes the item to the cockpit gun
 * battery when the cockpit is visible. clear resets the item so setMainGun and addGun can refill
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FiringSequenceItem
{
	public PlayerGun mainGun;
	public List<PlayerGun> guns = new List<PlayerGun>();

	public bool isBetterThan(PlayerGun otherGun)
	{
		// Strictly greater, so equal levels give false.
		if (this.mainGun.gunLevel > otherGun.gunLevel)
			return true;
		else
			return false;
	}

	public bool isTheSameGun(PlayerGun otherGun)
	{
		if (this.mainGun == otherGun)
			return true;
		else
			return false;
	}

	public string description()
	{
		string newString = this.mainGun.name;
		if (guns.Count == 0)
			return newString;
		else
		{
			// A main gun A with guns B and C gives "A [B,C]".
			newString = newString + " [";
			for (int i = 0; i < guns.Count; i++)
			{
				if (i > 0) newString = newString + ",";
				newString = newString + guns[i].name;
			}
			newString = newString + "]";
		}
		return newString;
	}

	public void shoot(float bulletsPerSecond)
	{
		if (this.mainGun != null)
			this.mainGun.shootSequenceBullet(bulletsPerSecond);

		for (int i = 0; i < this.guns.Count; i++)
		{
			this.guns[i].shootSequenceBullet(bulletsPerSecond);
		}

		if ((Cockpit.visible) && (SingletonMono<CockpitGunBattery>.instance))
			SingletonMono<CockpitGunBattery>.instance.Fire(this);
	}

	public void clear()
	{
		this.guns.Clear();
		this.mainGun = null;
	}
	public void addGun(PlayerGun theGun)
	{
		this.guns.Add(theGun);
	}
	public void setMainGun(PlayerGun theGun)
	{
		mainGun = theGun;
	}
}
