using UnityEngine;
using UnityEngine.UI;

// The Menu scene's prefabs; their buttons call the prefab's own components, so the copies call the copies.
public static partial class Scenes
{
    // A row of the animal selector: image, fill for the 10-games animal, weight, price or condition icon.
    static GameObject AnimalRow()
    {
        Button row = Build.Button(null, "AnimalRow");
        Build.Add<CanvasGroup>(row.gameObject);
        Image animal = Build.Image(row.transform, "AnimalImage");
        Image fill = Build.Image(row.transform, "AnimalFill");
        fill.type = Image.Type.Filled;
        MenuHidden(fill.gameObject);
        Text weight = Build.Text(row.transform, "WeightText");
        GameObject price = Build.Object("PriceHolder", row.transform, true);
        Build.Text(price.transform, "AnimalPriceText");
        Build.Image(price.transform, "ConditionIcon");
        ColorBlock owned = ColorBlock.defaultColorBlock;
        ColorBlock locked = owned;
        locked.normalColor = new Color(0.5f, 0.5f, 0.5f, 0.7f);
        GameObject tadaa = Build.Prefab(() => Build.Image(null, "TadaaLight", Build.Sprite("tadaa")).gameObject);
        Build.Add<AnimalRepresentationGUI>(row.gameObject, "_Colors", new[] { owned, locked }, "_AnimalImage", animal, "_SecondaryImage", fill, "_Button", row,
            "_PriceHolder", price.transform, "_WeightText", weight, "_TadaaLight", tadaa);
        return row.gameObject;
    }

    static GameObject FutureAnimal()
    {
        Image future = Build.Image(null, "FutureAnimal", Build.Sprite("more_animals_soon"));
        Build.Add<CanvasGroup>(future.gameObject);
        return future.gameObject;
    }

    static GameObject PackageOpenWindow()
    {
        Canvas canvas = Build.Canvas("PackageOpen");
        Build.Add<AudioSource>(canvas.gameObject);
        Build.Add<AudioHandler>(canvas.gameObject);
        Button box = Build.Button(canvas.transform, "PackageBox");
        box.image.sprite = Build.Sprite("package");
        Build.Add<Animator>(box.gameObject);
        GameObject animal = MenuHidden(Build.Image(canvas.transform, "PopOutAnimal").gameObject);
        GameObject flash = MenuHidden(Build.Text(canvas.transform, "NewAnimalFlash", "New animal!").gameObject);
        GameObject owned = MenuHidden(Build.Text(canvas.transform, "AlreadyOwned", "Already owned").gameObject);
        PackageOpen open = Build.Add<PackageOpen>(canvas.gameObject, "_BoxOpenSprite", Build.Sprite("package_open"), "_BoxImageRef", box.image, "_PopOutAnimalRef", animal,
            "_NewAnimalFlash", flash, "_AlreadyOwnedAnimal", owned, "BottomText", Build.Text(canvas.transform, "PackageBottomText", "Tap the package to open it!"));
        box.onClick.AddListener(open.OpenPackage);
        Build.Button(canvas.transform, "ClosePackageButton", open.ClostPackage, "Close");
        return canvas.gameObject;
    }

    // Credits: name bubbles pushed around by tilting.
    static GameObject CreditsWindow()
    {
        Canvas canvas = Build.Canvas("Credits");
        Build.Add<EscapeKeyHandler>(canvas.gameObject);
        GUIWindowHandler window = Build.Add<GUIWindowHandler>(canvas.gameObject, "Parent", canvas.gameObject);
        Build.Text(canvas.transform, "CreditsTitle", "Fall of Cutie is made by Welsato");
        string[] names = { "Design", "Code", "Art", "Sound" };
        for (int i = 0; i < names.Length; i++)
        {
            Text bubble = MenuAt(Build.Text(canvas.transform, "CreditsBubble" + names[i], names[i]), 200f + 200f * i, 600f);
            Build.Add<Rigidbody2D>(bubble.gameObject, "gravityScale", 0f, "drag", 1f);
            Build.Add<CircleCollider2D>(bubble.gameObject);
            Build.Add<CreditsBubbleController>(bubble.gameObject, "_ControlForce", 50f);
        }
        Build.Button(canvas.transform, "CloseCreditsButton", () => window.CloseParent(null), "Close");
        return canvas.gameObject;
    }

    // The online highscore list of both scenes: name input with autocomplete, submit, rows, pages, animal filter.
    static GameObject HighscoreWindow()
    {
        Canvas canvas = Build.Canvas("HighscoreWindow");
        Build.Add<EscapeKeyHandler>(canvas.gameObject);
        Build.Add<GUIWindowHandler>(canvas.gameObject);
        Build.Text(canvas.transform, "HighscoreTitle", "Highscores");
        InputField input = Build.Add<InputField>(Build.Object("NameInput", canvas.transform, true));
        input.targetGraphic = Build.Add<Image>(input.gameObject);
        input.textComponent = Build.Text(input.transform, "NameInputText");
        Button autoComplete = Build.Button(canvas.transform, "AutoCompleteButton");
        Text suggestion = Build.Text(autoComplete.transform, "AutoCompleteText");
        MenuHidden(autoComplete.gameObject);
        Button submit = Build.Button(canvas.transform, "SubmitButton", null, "Submit");
        Build.Add<ButtonText>(submit.GetComponentInChildren<Text>().gameObject, "_DisabledColor", Color.grey);
        GameObject board = Build.Object("Leaderboard", canvas.transform, true);
        ScrollRect scroll = Build.Add<ScrollRect>(board, "horizontal", false, "vertical", false);
        RectTransform rows = (RectTransform)Build.Object("LeaderboardRows", board.transform, true).transform;
        scroll.content = rows;
        Build.Text(board.transform, "NoScoresText", "No scores yet.");
        Button prev = Build.Button(canvas.transform, "PrevPageButton", null, "<");
        Button next = Build.Button(canvas.transform, "NextPageButton", null, ">");
        MenuHidden(prev.gameObject);
        MenuHidden(next.gameObject);
        HighscoreListGUI list = Build.Add<HighscoreListGUI>(canvas.gameObject, "PlayerRowPrefab", Build.Prefab(HighscoreRow), "_HighlightedRowColor", new Color(1f, 0.8f, 0f),
            "_NormalRowColor", Color.white, "_SubmitButton", submit, "_LeaderboardHolder", rows, "_AutoCompleteButton", autoComplete.gameObject,
            "_PrevPageButton", prev, "_NextPageButton", next, "_AutoCompleteSuggestion", suggestion);
        input.onValueChanged.AddListener(list.OnNameInputValueChanged);
        input.onEndEdit.AddListener(list.OnNameEditEnd);
        autoComplete.onClick.AddListener(list.OnAutoCompleteButtonPressed);
        submit.onClick.AddListener(list.OnSubmitButtonPressed);
        prev.onClick.AddListener(list.OnPrevPageButtonPressed);
        next.onClick.AddListener(list.OnNextPageButtonPressed);
        Build.Button(canvas.transform, "CloseHighscoreButton", list.OnCloseButtonPressed, "Close");
        AnimalFilterGUI filter = Build.Add<AnimalFilterGUI>(Build.Object("AnimalFilter", canvas.transform, true));
        FilterButton(filter, "FilterAll", "");
        foreach (PlayableAnimalList.Animal animal in Animals())
        {
            FilterButton(filter, "Filter" + char.ToUpper(animal.Name[0]) + animal.Name.Substring(1), animal.Name);
        }
        return canvas.gameObject;
    }

    static void FilterButton(AnimalFilterGUI filter, string name, string animal)
    {
        Build.Button(filter.transform, name, () => filter.SetFilter(animal), animal.Length > 0 ? animal : "all");
    }

    // A highscore row: rank, name, animal image, score; its own image is the highlight.
    static GameObject HighscoreRow()
    {
        Image row = Build.Image(null, "HighscoreRow");
        ((RectTransform)row.transform).sizeDelta = new Vector2(900f, 80f);
        Build.Text(row.transform, "RankText");
        Build.Text(row.transform, "NameText");
        Build.Image(row.transform, "RowAnimalImage");
        Build.Text(row.transform, "ScoreText");
        return row.gameObject;
    }
}
