/*
 * Groups the buttons of one layer. Init stamps each child with this layer and initialises it, and
 * Flush shows and re-inits the group only when its layer is current.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILayerTag : MonoBehaviour {

	public int layer;

	public List<UIButton> buttons;

	public void Init ()
	{
		var buttonTags = GetComponentsInChildren<UIButton>();
		foreach (var b in buttonTags) {
			b.layer = layer;
			b.Init();
			if (!buttons.Contains(b))
				buttons.Add(b);
		}
	}

	public void Flush (int currentLayer)
	{
		var active = layer == currentLayer;
		gameObject.SetActive(active);

		if (active){
			
			Init();
		}
	}

}
