/*
 * Exposes OBTAVEL.ServiceMessage under the UI/OBTAVEL component menu, unchanged.
 */
using OBTAVEL;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace OBTAVEL.Linker
{
	[AddComponentMenu ("UI/OBTAVEL/Service Message")]
	public class ServiceMessage : OBTAVEL.ServiceMessage
	{
	}
}
