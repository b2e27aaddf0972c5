/*
 * Creates one GameObject for each dialog and each GameType, gives each component fresh UI widgets,
 * reaching non-public fields by reflection, and points the password page at the popup and error
 * dialog. Do turns a typed command into one call on a component, so all state lives in those
 * components and in the static settings they read. Get and Print read the fields back the same
 * way, which is how Program and the tests see what a call changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Static;
using UnityEngine;
using UnityEngine.UI;

// Builds the scene as Unity would load it and turns typed lines into clicks.
public class Scene
{
    /// <summary>
    /// Instance fields of any visibility; static fields are left out, so Print never lists them and
    /// Get cannot reach them.
    /// </summary>
    private const BindingFlags AnyField = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public readonly PasswordChangeScript PasswordPage;
    public readonly popupScript Popup;
    public readonly ErrorMessageBox ErrorDialog;
    public readonly WinMsgBox WinBox;
    public readonly Dictionary<GameType, RoulettePreview> Previews = new();

    public Scene()
    {
        // The object is still active here, so the stub runs any Awake, OnEnable or Start inside
        // AddComponent, before txtMessage is set; deactivating afterwards only hides it.
        Popup = new GameObject("Popup").AddComponent<popupScript>();
        Popup.txtMessage = new Text();
        Popup.gameObject.SetActive(false);

        ErrorDialog = new GameObject("ErrorDialog").AddComponent<ErrorMessageBox>();
        ErrorDialog.txtCaption = new Text();
        ErrorDialog.txtMessage = new Text();
        ErrorDialog.txtButtonText = new Text();
        // The event object has to exist before AddListener; the listener prints the category so
        // tests can read it from the console.
        ErrorDialog.OnButton_Click = new ErrorMessageBox.UnityEventError();
        ErrorDialog.OnButton_Click.AddListener(category => Console.WriteLine($"OnButton_Click: {category}"));
        ErrorDialog.gameObject.SetActive(false);

        PasswordPage = new GameObject("PasswordPage").AddComponent<PasswordChangeScript>();
        PasswordPage._PopupMessageBox = Popup;
        PasswordPage._ErrorDialog = ErrorDialog;
        foreach (string field in new[] { "txtOldPassword", "txtNewPassword", "txtNewPasswordRe" })
        {
            Set(PasswordPage, field, new InputField());
        }

        var winObject = new GameObject("WinMsgBox");
        winObject.AddComponent<AudioSource>().clip = new AudioClip { name = "win_clip" };
        WinBox = winObject.AddComponent<WinMsgBox>();
        WinBox.txtWinAmt = new Text();
        winObject.SetActive(false);

        foreach (GameType gameType in Enum.GetValues<GameType>())
        {
            var previewObject = new GameObject(gameType + "Preview");
            // Deactivated before AddComponent, so the stub runs none of the preview's Awake,
            // OnEnable or Start.
            previewObject.SetActive(false);
            var preview = previewObject.AddComponent<RoulettePreview>();
            Set(preview, "gameType", gameType);
            for (int i = 1; i <= 6; i++)
            {
                Set(preview, "image" + i, new Image());
                Set(preview, "Text" + i, new Text());
            }
            Set(preview, "ResultText", new Text());
            preview.txtDrawTime = new Text();
            // Twelve placeholder sprites; the tests expect a result's sprite at its position in
            // the result list, so LC12 result QD, at index 6, picks blank_LC12_6.
            preview.resultImages = Enumerable.Range(0, 12).Select(i => new Sprite { name = $"blank_{gameType}_{i}" }).ToArray();
            Previews[gameType] = preview;
        }
    }

    public Component[] Dialogs => new Component[] { PasswordPage, Popup, ErrorDialog, WinBox };

    /// <summary>
    /// Throws NullReferenceException when no field has that name, and InvalidCastException when the
    /// field holds another type.
    /// </summary>
    public static T Get<T>(object target, string field) => (T)target.GetType().GetField(field, AnyField).GetValue(target);

    private static void Set(object target, string field, object value) => target.GetType().GetField(field, AnyField).SetValue(target, value);

    public RoulettePreview Do(string line)
    {
        // Repeated spaces are dropped, and Word gives an empty string past the last word, so
        // "password old new" puts an empty string in the third field.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string Word(int i) => words.ElementAtOrDefault(i) ?? "";
        // Enum.Parse is case-sensitive and throws ArgumentException for an unknown or empty name,
        // so a bad game type ends the command with an exception.
        RoulettePreview Preview() => Previews[Enum.Parse<GameType>(Word(1))];
        switch (Word(0))
        {
            case "password":
                Get<InputField>(PasswordPage, "txtOldPassword").text = Word(1);
                Get<InputField>(PasswordPage, "txtNewPassword").text = Word(2);
                Get<InputField>(PasswordPage, "txtNewPasswordRe").text = Word(3);
                PasswordPage.ChangePassword();
                break;
            case "close":
                PasswordPage.ClosePasswordPage();
                break;
            case "back":
                // Only the word "lobby" sets the flag; any other word must be a GameType name,
                // parsed before the button is pressed.
                Static_RuntimeVariable.ChangePassFromLobby = Word(1) == "lobby";
                if (!Static_RuntimeVariable.ChangePassFromLobby)
                {
                    Static_RuntimeVariable.SelectedGameType = Enum.Parse<GameType>(Word(1));
                }
                PasswordPage.ButtonClickClose_BackToGame();
                break;
            case "preview":
                Preview().PreviewResult(Word(2), Word(3), DateTime.Now);
                return Preview();
            case "hide":
                Preview().HidePreview();
                break;
            case "win":
                WinBox.ShowWinMsg(Word(1));
                break;
            case "errorbutton":
                ErrorDialog.Button_CLick();
                break;
            case "errorclose":
                ErrorDialog.CloseError();
                break;
        }
        return null;
    }

    public static void Print(Component panel)
    {
        Console.WriteLine($"[{panel.gameObject.name}]");
        // Only Text, Image and InputField values are printed; null values and other types match no
        // case and are skipped.
        foreach (FieldInfo field in panel.GetType().GetFields(AnyField))
        {
            switch (field.GetValue(panel))
            {
                case Text text:
                    Console.WriteLine($"  {field.Name}: \"{text.text}\" {text.color}");
                    break;
                case Image image:
                    Console.WriteLine($"  {field.Name}: {image.color} {image.sprite?.name}");
                    break;
                case InputField input:
                    Console.WriteLine($"  {field.Name}: \"{input.text}\"");
                    break;
            }
        }
    }
}
