/*
 * Shows a value between pmin and pmax as an image fill, with optional text given as current/max,
 * as a rounded percentage or as the raw current value. Each setter refreshes the display at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatBar : MonoBehaviour {

	public bool inPercent = true;

	[Header("References")]
	public Image indicatorImage;
	public Text textIndicator;

	[Header("Stats")]
	[SerializeField]
	int pcur = 0;        [SerializeField]
	int pmax = 0;        [SerializeField]
	int pmin = 0;        [SerializeField]
	bool isCurrentAndMax = false;        [SerializeField]
	bool inverse = false;        
	float fill=0;

	void Awake () {

	}

	public void SetCurrent (float value) {
		SetCurrent(Mathf.FloorToInt(value));
	}

	public void SetCurrent (int value) {        //pcur
		// The value is clamped into 0 to pmax; the float overload floors it first, so 7.9 is shown
		// as 7.
		pcur = Mathf.Clamp(value,0, pmax);
		UpdateValue();
	}

	public void SetMin (int value){        //pmin
		// Zero and negative values are ignored here and in SetMax, so the old limit is kept.
		if (value>0){
			pmin = value;
		}
		UpdateValue();
	}

	public void SetMax(int value){        //pmax
		if (value > 0) {
			pmax = value;
		}
		UpdateValue();
	}

	void UpdateValue () {

		// This is the position within the range, so 30 in the range 10 to 50 gives 0.5.
		fill = ((float)pcur-pmin)/(pmax-pmin);

		fill = Mathf.Clamp01(fill);

		indicatorImage.fillAmount = fill;

		if (textIndicator!=null){
			if (isCurrentAndMax){
				textIndicator.text = string.Format("{0}/{1}", pcur, pmax);
			} else
			if (inPercent){
				textIndicator.text = Mathf.Round(fill * 100f).ToString();
			} else {
				textIndicator.text = Mathf.Round(pcur).ToString();
			}
		}
	}
}
