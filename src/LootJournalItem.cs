/*
 * A journal entry that removes itself from LootJournal and destroys its object once lifetime
 * unscaled seconds have passed since Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LootJournalItem : MonoBehaviour
{

	public Image imag;    public Text text;

	[HideInInspector]
	public float lifetime = 0f;

	float startTime = 0f;


	void Start ()
	{

		startTime = Time.unscaledTime;
	}

	void Update ()
	{

		if (Time.unscaledTime > startTime + lifetime)
		{
			LootJournal.Instance.DeleteItem(this);
			Destroy(gameObject);
		}
	}
}
