using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    /// <summary>
    /// The Encyclopedia scene: the book of five eras (ten pages), an entry for every creature type and a
    /// tab for every era (black until reached), each era page's buttons, next/previous and back.
    /// </summary>
    public static class EncyclopediaScene
    {
        static readonly int[,] Eras = { { 0, 5 }, { 6, 11 }, { 12, 17 }, { 18, 23 }, { 24, 28 } };

        public static void Build()
        {
            RateMeCanvas.Register();
            // The entries read the game's data; started here with no game run yet, it is the saved one.
            if ((object)C_GameData.Instance == null)
                Go("GameData").Add<C_GameData>(d => d.m_CurenActiveType = PlayerPrefs.GetInt("CurenActiveType"));
            var root = Go("Encyclopedia");
            root.Add<BaseView>();
            var controller = root.Add<EncyclopediaController>();
            controller.Dictor = root.Add<AudioSource>(a => { a.playOnAwake = false; a.clip = Resources.Load<AudioClip>("Sounds/m-2"); });
            var canvas = Ui("Canvas").transform;
            var book = Ui("Book", canvas).Add<Book>(b => b.bookPages = Enumerable.Range(1, 10).Select(i => Sprite("page" + i)).ToArray());
            controller.Book = book;
            for (int era = 0; era < Eras.GetLength(0); era++)
            {
                var page = (BookPage)era;
                Ui("Tab" + (era + 1), canvas).Add<Image>().gameObject.Add<TurnPage>(t => Set(t, "_id", Eras[era, 0]));
                for (int type = Eras[era, 0]; type <= Eras[era, 1]; type++)
                    Ui("Entry" + (type + 1), book.transform).Add<Image>().gameObject.Add<EncyclopediaBear>(b =>
                    {
                        Set(b, "_id", type);
                        Set(b, "_page", page);
                        Set(b, "_sound", "zombie");
                    });
                var buttons = Ui("PageButtons" + (era + 1), canvas);
                var sound = Button("Sound", buttons.transform, controller.Dictor.Play, "Sound");
                Button("PageClose", buttons.transform, () => buttons.SetActive(false), "Close");
                buttons.SetActive(false);
                controller.PageButtons.Add(new PageButton { page = page, buttonsParent = buttons, buttons = { new BookButton { type = BType.Sound, button = sound } } });
            }
            // Navigation as CheckButtons reads it: 0 next, 1 previous (hidden on the first page).
            controller.Buttons.Add(Button("NextButton", canvas, book.FlipRightPage, ">"));
            controller.Buttons.Add(Button("PrevButton", canvas, book.FlipLeftPage, "<"));
            controller.Buttons[1].gameObject.SetActive(false);
            Button("BackButton", canvas, controller.BackToGame, "Back");
        }
    }
}
