/*
 * Starts the menu's background music and two repeating sounds. The bats effect repeats at an
 * interval taken from its first play, and after a 5-second delay a low-pitched voice phrase plays
 * every 35 seconds. Two public methods open store pages.
 */
using OBTAVEL;
using UnityEngine;

/// <summary>
/// Is OLD. Need refactoring.
/// </summary>
public class MainMenuController : MonoBehaviour
{
    private AudioSource _dictor;

    void Start()
    {
        OBTAVEL.Audio.AudioControllerBase.PlayMusic(BackMusic);

        _dictor = new GameObject().AddComponent<AudioSource>();

        // The value returned by PlaySound sets both the first delay and the repeat period of Bats,
        // each plus 0.1 seconds.
        float offset = AudioController.PlaySound("bats", StreamGroup.FX);

        // InvokeRepeating finds SupportPhraze and Bats by their names as strings, so renaming
        // those methods silently stops the calls.
        InvokeRepeating("SupportPhraze", 5, 35);
        InvokeRepeating("Bats", offset + 0.1f, offset + 0.1f);
    }

    string BackMusic = "Scary music 1 (Loop 5)";

    void Bats()
    {
        AudioController.PlaySound("bats", StreamGroup.FX);
    }
    void SupportPhraze()
    {
        var handler = OBTAVEL.Audio.AudioControllerBase.Play("m-1");
        // The phrase plays in the VOICE group at 0.65 pitch, so it sounds lower and slower than
        // the clip.
        handler.Group(StreamGroup.VOICE).Pitch(0.65f).Start();
    }

    public void ReferenceMashaMinigames()
    {
        Application.OpenURL("market://details?id=com.example.minigames");
    }

    public void RateGame()
    {
        Application.OpenURL("market://details?id=com.example.evolution");
    }
}
