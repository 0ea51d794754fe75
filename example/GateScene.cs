using UnityEngine;
using UnityEngine.UI;
using Welsato.CopyProtection;

// The Gate scene as the game's Unity scene holds it.
public static partial class Scenes
{
    static void BuildGate()
    {
        GameObject codePanel = Build.Prefab(CodeInputPanel);
        GameObject check = Build.Prefab(CopyProtectionCheck);
        Build.Add<CopyProtectionHandler>(Build.Object("CopyProtection"), "_GameName", "FallOfCutie", "_GameVersion", Application.version,
            "_CPCheckPrefab", check.GetComponent<CopyProtectionCheckGUI>(), "_CodeInputPrefab", codePanel.GetComponent<CodeInputPanelGUI>());
        BetaPasswordWindow();
    }

    // Prefab: the code panel a new device gets; its buttons and field call the panel's own methods, so the copies call the copy.
    static GameObject CodeInputPanel()
    {
        Canvas canvas = Build.Canvas("CodeInputPanel");
        Build.Image(canvas.transform, "CodeInputBackground", Build.Sprite("panel"));
        Build.Text(canvas.transform, "CodeInputTitle", "Enter your activation code");
        InputField input = Build.Add<InputField>(Build.Object("CodeInput", canvas.transform, true));
        input.targetGraphic = Build.Add<Image>(input.gameObject);
        input.textComponent = Build.Text(input.transform, "CodeInputText");
        Button submit = Build.Button(canvas.transform, "Submit", null, "Submit");
        GameObject area = Build.Object("StatusArea", canvas.transform, true);
        ((RectTransform)area.transform).sizeDelta = new Vector2(400f, 200f);
        Text status = Build.Text(area.transform, "StatusText");
        CodeInputPanelGUI panel = Build.Add<CodeInputPanelGUI>(canvas.gameObject, "_RequiredCodeLength", 8, "_CountdownOnSuccess", 3f,
            "_CodeInput", input, "_SubmitButton", submit, "_StatusText", status);
        input.onValueChanged.AddListener(panel.OnInputFieldValueChanged);
        submit.onClick.AddListener(panel.OnSubmitButtonPressed);
        return canvas.gameObject;
    }

    // Prefab: the blocking canvas a registered device gets, hidden until the check is refused.
    static GameObject CopyProtectionCheck()
    {
        Canvas canvas = Build.Canvas("CopyProtectionCheck", null, false);
        Build.Image(canvas.transform, "CheckBackground", Build.Sprite("panel"));
        Build.Text(canvas.transform, "CheckText", "This copy of the game is not registered on this device.");
        Build.Add<CopyProtectionCheckGUI>(canvas.gameObject, "_OfflineAction", CopyProtectionCheckGUI.OfflineActions.BlockApplication);
        return canvas.gameObject;
    }

    static void BetaPasswordWindow()
    {
        Canvas canvas = Build.Canvas("BetaPassword");
        GameObject window = Build.Object("PasswordWindow", canvas.transform, true);
        Build.Image(window.transform, "PasswordBackground", Build.Sprite("panel"));
        Build.Text(window.transform, "PasswordTitle", "Enter the beta password");
        InputField input = Build.Add<InputField>(Build.Object("PasswordInput", window.transform, true));
        input.targetGraphic = Build.Add<Image>(input.gameObject);
        input.textComponent = Build.Text(input.transform, "PasswordInputText");
        GameObject error = Build.Text(window.transform, "PasswordError", "Wrong password.").gameObject;
        error.SetActive(false);
        PRHandler handler = Build.Add<PRHandler>(canvas.gameObject, "PRWindow", window, "PassInput", input, "ErrorText", error);
        Build.Button(window.transform, "PasswordSubmit", handler.SubmitPRrequest, "Submit");
    }
}
