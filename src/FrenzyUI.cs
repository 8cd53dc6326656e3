/*
 * Builds a row of frenzy strips by cloning the serialized template beside itself, then lights the
 * first count strips. Init must run before SetEnabledStrips.
 */
using UnityEngine;

public class FrenzyUI : MonoBehaviour {

	public static FrenzyUI instance = null;

	[SerializeField]
	FrenzyStrip frenzyStripContainer;

	FrenzyStrip[] frenzyStripObjects;

	int UICount;

	void Awake()
	{
		instance = this;
	}
	public void Init(int count)
	{
		frenzyStripObjects = new FrenzyStrip[count];
		// increase count for frenzy indicator
		frenzyStripObjects[0] = frenzyStripContainer;
		for(int i = 1; i < count; i++)
		{
			frenzyStripObjects[i] = Instantiate(frenzyStripContainer.gameObject, frenzyStripContainer.transform.parent).GetComponent<FrenzyStrip>();
		}
		UICount = count;
	}
	
	public void SetEnabledStrips(int count)
	{
		for(int i = 0; i < UICount; i++)
		{
			// E.g. with 5 strips and a count of 2, only indices 0 and 1 are lit.
			frenzyStripObjects[i].Toggle(i < count);
		}
	}
}
