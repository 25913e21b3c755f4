/*
 * Runs the encyclopedia scene as a single shared instance. Awake hooks CheckButtons to the book's
 * end-of-flip event and starts the music. Escape or BackToGame switches to the GameOne scene.
 * CheckButtons shows or hides the navigation Buttons according to the page reached, and ScaleBook
 * activates the button group listed for a page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using OBTAVEL;
using System.Linq;

public class EncyclopediaController : MonoBehaviour
{
    public Book Book;
    public AudioSource Dictor;

    public List<Button> Buttons = new List<Button>();
    public List<PageButton> PageButtons = new List<PageButton>();

    public static EncyclopediaController Instance;

    [SerializeField]
    Sprite m_LockPage;

    bool isScaled;

    private void Awake()
    {
        Instance = this;
        Book.OnEndFlip += CheckButtons;
        OBTAVEL.Audio.AudioControllerBase.PlayMusic("Scary music 1 (Loop 5)");
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackToGame();
        }
    }

    public void BackToGame()
    {
        OBTAVEL.SceneLoader.SwitchToScene(Scenes.GameOne);
    }

    /// <summary>
    /// With 10 pages: page 0 hides only button 1, pages 2 to 9 show all buttons, and page 10 hides
    /// only button 0. Page 1 or a page above 10 leaves the buttons as they are.
    /// </summary>
    void CheckButtons(int page)
    {
        if (page == 0)
        {
            for (int i = 0; i < Buttons.Count; i++)
            {
                Buttons[i].gameObject.SetActive(i != 1);
            }
        }
        else if (page >= 2 && page < Book.bookPages.Count())
        {
            foreach (var button in Buttons)
            {
                button.gameObject.SetActive(true);
            }
        }
        else if (page == Book.bookPages.Count())
        {
            for (int i = 0; i < Buttons.Count; i++)
            {
                Buttons[i].gameObject.SetActive(i != 0);
            }
        }

    }

    public void ScaleBook(BookPage page, string sound)
    {
        // First throws InvalidOperationException when no PageButtons entry has this page. The
        // sound argument is not used here.
        PageButtons.First(p => p.page == page).buttonsParent.SetActive(true);
    }

    /// <summary>
    /// Hides the navigation buttons, waits two frames, opens the page's group, and rebinds its
    /// Sound button. RemoveAllListeners drops only listeners added at runtime, so listeners set in
    /// the inspector stay.
    /// </summary>
    IEnumerator Scale(BookPage page, string sound)
    {
        for (int i = 0; i < Buttons.Count; i++)
        {
            Buttons[i].gameObject.SetActive(false);
        }
        yield return null;

        yield return null;
        PageButtons.First(p => p.page == page).buttonsParent.SetActive(true);

        UnityEngine.UI.Button t_BTN = PageButtons.First(p => p.page == page).buttons.First(b => b.type == BType.Sound).button;
        t_BTN.onClick.RemoveAllListeners();
        t_BTN.onClick.AddListener(() =>
        {

            AudioController.PlaySound(sound);
            print(sound);
        }
        );
    }

    /// <summary>
    /// Shows all navigation buttons again and lets the book be flipped again.
    /// </summary>
    void gk()
    {
        foreach (var button in Buttons)
        {
            button.gameObject.SetActive(true);
        }
        isScaled = false;
        Book.interactable = true;
    }
}
