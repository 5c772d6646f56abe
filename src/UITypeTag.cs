/*
 * One screen of the UI. Flush shows it only when its UIType is current and then flushes each child
 * layer.
 */
using UnityEngine;

public class UITypeTag : MonoBehaviour {
	
	public UIType state;

	public UILayerTag[] layers;

	public void Init ()
	{
		layers = GetComponentsInChildren<UILayerTag>();
		foreach (var l in layers) {
			l.Init();
		}
	}

	public void Flush (UIType currentState, int currentLayer)
	{
		var active = state == currentState;
		gameObject.SetActive(active);

		if (active){
			foreach (var l in layers) {
				l.Flush(currentLayer);
			}
		}
	}
}
