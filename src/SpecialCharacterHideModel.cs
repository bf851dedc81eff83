/*
 * Sets each listed model active or inactive by placement: an ancestor with a PlayerController
 * means fitout, otherwise carousel, each using its own hide flag. Start finds the placement once,
 * and OnEnable reapplies it.
 */
using UnityEngine;

///<summary>
/// Controls whether the models are shown when the mount is in fitout or carousel mode.
///</summary>
public class SpecialCharacterHideModel : MonoBehaviour {

	public GameObject[] modelsToHide;
	
	public bool hideInFitout;
	public bool hideInCarousel;
	
	/// <summary>
	/// Start sets this, so until then OnEnable applies carousel settings, since Unity runs OnEnable
	/// before Start on first activation.
	/// </summary>
	private bool isShipMount = false;
	
	void Start () { 
		figureOutWhereIAm();
	}
	
	void OnEnable() {
		reactivate();
	}
	
	private void reactivate() {
		if (isShipMount) {
			setFitoutModels();
		} else {
			setCarouselModels();
		}
	}

	private void figureOutWhereIAm() {
		
		Transform p = this.transform.parent;
		
		// Walks every ancestor, not just the direct parent, stopping at the first
		// PlayerController.
		while (p != null) {
			if (p.GetComponent<PlayerController>() != null){
				isShipMount = true;
				setFitoutModels();
				return;
			}
			p = p.parent;
		}
		
		isShipMount = false;
		setCarouselModels();
	}
	
	private void setFitoutModels() {
		
		if (hideInFitout) {
			for (int i =0; i < modelsToHide.Length; i++) {
				modelsToHide[i].SetActive(false);
			}
		} else {
			for (int i =0; i < modelsToHide.Length; i++) {
				modelsToHide[i].SetActive(true);
			}
		}
	}
	
	private void setCarouselModels() {
		
		if (hideInCarousel) {
			for (int i =0; i < modelsToHide.Length; i++) {
				modelsToHide[i].SetActive(false);
			}
		} else {
			for (int i =0; i < modelsToHide.Length; i++) {
				modelsToHide[i].SetActive(true);
			}
		}
	}
}
