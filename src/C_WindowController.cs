using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens one window at a time, in the order of WindowType.
/// </summary>
public class C_WindowController : MonoBehaviour
{
	public static C_WindowController Instance;
	public List<GameObject> ml_Windows = new List<GameObject>();
	GameObject m_ActiveWindow;

	void Awake()
	{
		Instance = this;
	}

	public void f_OpenWindow(WindowType type)
	{
		m_ActiveWindow = ml_Windows[(int)type];
		m_ActiveWindow.SetActive(true);
	}

	public void fCloseActiveVindow()
	{
		if (m_ActiveWindow != null)
		{
			m_ActiveWindow.SetActive(false);
			m_ActiveWindow = null;
		}
	}
}
