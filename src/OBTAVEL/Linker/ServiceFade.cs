/*
 * Exposes OBTAVEL.ServiceFade under the UI/OBTAVEL component menu, unchanged.
 */
using OBTAVEL;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace OBTAVEL.Linker
{
	[AddComponentMenu ("UI/OBTAVEL/Service Fade")]
	public class ServiceFade : OBTAVEL.ServiceFade
	{
	}
}
