using UnityEngine;

/// <summary>
/// Starter of the GameOne scene: builds or loads the run, the achievements table and the first
/// tutorial step.
/// </summary>
public class C_Start : MonoBehaviour
{
	public static Languages.Language me_Localization;

	void Start()
	{
		C_InitGame.Instance.f_Init();
		C_Achievment.Instance.f_Start();
		if (!C_TutorialController.f_isComplete())
		{
			C_TutorialController.Instance.f_NextStep();
		}
	}
}
