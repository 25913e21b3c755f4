/*
 * A clickable gem dropped beside a bear. Appearence jump-tweens it to one side and then records
 * where it landed, so SetPosition can restore it. A click plays a sound, adds one to the static
 * crystal count, unlists it and destroys it.
 */
using UnityEngine;
using OBTAVEL;
using System.Collections.Generic;
using DG.Tweening;
public class C_Crystal : MonoBehaviour {

    Vector2 pos;

	void OnMouseDown()
    {
        AudioController.PlaySound("getalmaz", StreamGroup.FX);
        C_GameData.m_BearCry++;
        C_GameData.Instance.ml_AllObjectOnScene.Remove(this.gameObject);
        Destroy(this.gameObject);
    }
    public void Appearence(Transform bear, float bottom_bound_y)
    {
        // Random sideways offset of 0.8 to 1 units, to the left or right with equal odds.
        var side = 0f;
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            side = UnityEngine.Random.Range(-.8f, -1f);
        }
        else
        {
            side = UnityEngine.Random.Range(0.8f, 1f);
        }

        // The gem lands 0.3 above the creature, or 1.3 above it when the creature's y - 0.3 is
        // below the bottom bound.
        var height = bear.localPosition.y - 0.3f < bottom_bound_y ? bear.localPosition.y + 1.3f : bear.localPosition.y + 0.3f;
        this.transform.DOLocalJump(new Vector3(bear.localPosition.x + side, height, bear.localPosition.z), 1, .5f, false).OnComplete(()=> 
        {
            pos = this.transform.position;
        });
    }
    public void SetPosition()
    {
        this.transform.position = pos;
    }
    private void gl()
    {
        pos = this.transform.position;
    }
}
