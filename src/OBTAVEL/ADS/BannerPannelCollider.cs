/*
 * Sizes and moves a BoxCollider2D to cover the screen area of the ad banner. It converts the
 * banner's pixel size and anchor to world units through the main camera, or the first camera found
 * if there is no main camera.
 */
using UnityEngine;
using OBTAVEL;

namespace OBTAVEL.ADS
{
	[RequireComponent(typeof(BoxCollider2D))]
	[AddComponentMenu ("Physics 2D/Banner Collider 2D", 100)]
	public class BannerPannelCollider : BannerListener
	{
		private BoxCollider2D collider2d;
		private Camera mainCamera;
		public float margin = 0.2f;

		private void Awake()
		{
			collider2d = GetComponent<BoxCollider2D>();
			mainCamera = Camera.main;
			if (!mainCamera)
			{
				mainCamera = FindObjectOfType<Camera>();
			}
		}

		protected override void BannerUpdated(Vector2 sz, Vector2 anchor)
		{
			if (collider2d != null)
			{
				Vector2 size = Vector2.zero;
				Vector2 position = Vector2.zero;
				if (mainCamera)
				{
					Vector2 top_right	= mainCamera.ScreenToWorldPoint(sz);
					Vector2 bottom_left = mainCamera.ScreenToWorldPoint(Vector2.zero);
					size = top_right - bottom_left;
					position = new Vector2(Screen.width * anchor.x, Screen.height * anchor.y);
					position = mainCamera.ScreenToWorldPoint(position);
				}

				// The half size is taken before padding, and the anchor is then mapped to -2a+1.
				// An x anchor of 0 gives plus half the width, so the box extends right; 0.5 gives
				// 0 and centres it; 1 gives minus half, so it extends left.
				Vector2 pos = size * 0.5f;

				// Both axes grow by banner height times margin: with margin 0.2, a 1-unit-tall
				// banner gains 0.2 in width and height.
				size.x += size.y * margin;
				size.y += size.y * margin;

				collider2d.size = size;

				anchor *= -2f;

				pos.x *= (anchor.x + 1f);
				pos.y *= (anchor.y + 1f);

				collider2d.offset = pos;

				transform.position = position;
			}
		}
	}
}
