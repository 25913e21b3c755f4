/*
 * Gives animation events helpers that reset an Animator bool and switch every epoch button's
 * collider or active state. Each string argument passes through bool.Parse, which accepts only
 * true or false in any case and throws otherwise.
 */
using UnityEngine;

public class C_RessetAnimation : MonoBehaviour
{

    public void f_ResetBool(string anName)
    {
        gameObject.GetComponent<Animator>().SetBool(anName, false);
    }
    #region
    public void f_BoxColEpohaButtonSwitch(string anType)
    {
        bool c = bool.Parse(anType);

        for (int i = 0; i < C_EpohaCwitch.Instance.ml_EpochaBut.Count; i++)
        {
            C_EpohaCwitch.Instance.ml_EpochaBut[i].GetComponent<BoxCollider>().enabled = c;

        }


    }

    public void f_SetEpohaButtonActive(string anType)
    {
        bool c = bool.Parse(anType);

        for (int i = 0; i < C_EpohaCwitch.Instance.ml_EpochaBut.Count; i++)
        {
            C_EpohaCwitch.Instance.ml_EpochaBut[i].SetActive(c);

        }

    }







    #endregion
}
