/*
 * At Start, copies the inspector's sorting order and layer name onto the renderer of this object's
 * TextMesh; the object must have a TextMesh.
 */
using UnityEngine;

public class C_OrderLayer : MonoBehaviour {

    public int order;
    public string orderName;

	private void Start()
	{
        gameObject.GetComponent<TextMesh>().GetComponent<Renderer>().sortingOrder = order;
        gameObject.GetComponent<TextMesh>().GetComponent<Renderer>().sortingLayerName = orderName;
    }
}
