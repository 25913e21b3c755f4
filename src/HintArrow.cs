using UnityEngine;

/// <summary>
/// An arrow that marks one creature of a pair; free again after ResetSettings.
/// </summary>
public class HintArrow : MonoBehaviour
{
	public bool isBusy;
	Transform m_Parent;
	SpriteRenderer m_Renderer;

	void Awake()
	{
		m_Parent = transform.parent;
		m_Renderer = GetComponent<SpriteRenderer>();
		m_Renderer.enabled = false;
	}

	public void SetColor(Color color)
	{
		m_Renderer.color = color;
	}

	public void SetParent(Transform bear)
	{
		isBusy = true;
		transform.parent = bear;
		transform.localPosition = new Vector3(0, 1.5f, 0);
		m_Renderer.enabled = true;
	}

	public void ResetSettings()
	{
		m_Renderer.enabled = false;
		transform.parent = m_Parent;
		isBusy = false;
	}
}
