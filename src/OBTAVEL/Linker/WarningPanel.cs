/*
 * Exposes OBTAVEL.WarningPanel under the UI/OBTAVEL component menu, unchanged.
 */
using OBTAVEL;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace OBTAVEL.Linker
{
	[AddComponentMenu ("UI/OBTAVEL/Warning Panel")]
	public class WarningPanel : OBTAVEL.WarningPanel
	{
	}
}
