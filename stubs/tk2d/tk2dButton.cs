// Stand-in for 2D Toolkit's tk2dButton (not 2D Toolkit): a press on the object's collider, while
// the button is enabled, sends messageName to targetObject with SendMessage.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName = "";

	void OnMouseDown ()
	{
		if (enabled && targetObject != null)
			targetObject.SendMessage (messageName);
	}
}

namespace tk2dRuntime.TileMap
{
	// Scene4 only names this namespace in a using.
	static class TileMapUsing
	{
	}
}
