// The engine's part: Scene builds the brochure's scene from the real behaviours, runs frames and
// delivers touches; the commands of standard input, one a line, are the camera's and the user's.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Building the scene already runs one frame, so the first printout shows the state after Awake,
// Start and Update on every active GameObject.
Scene scene = new Scene();
Console.WriteLine("icons: " + string.Join(", ", scene.Icons.gameObject.transform.children.Select(icon => icon.gameObject.name)));
Console.WriteLine(scene.Describe());
string line;
// Reading stops at end of input.
while ((line = Console.ReadLine()) != null)
{
    // A blank line gives an empty array, so word[0] throws IndexOutOfRangeException and the usage
    // is printed.
    string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (word[0])
        {
            case "found": scene.Target.SetTracked(true); break;
            case "lost": scene.Target.SetTracked(false); break;
            // A missing argument throws IndexOutOfRangeException and a non-number throws
            // FormatException; both lead to the usage message.
            case "wait": scene.Wait(float.Parse(word[1])); break;
            case "swipe": scene.Drag(float.Parse(word[1]), float.Parse(word[2]), float.Parse(word[3]), float.Parse(word[4])); break;
            case "about": scene.Target.SwitchContentAbout(); break;
            case "contact": scene.Target.SwitchContentContact(); break;
            case "click": scene.Links.Click(word[1]); break;
            default: throw new FormatException();
        }
    }
    catch (Exception e) when (e is FormatException or IndexOutOfRangeException)
    {
        Console.WriteLine("unknown: " + line + "; commands: found | lost | wait SECONDS | swipe X1 Y1 X2 Y2 | about | contact | click URL");
        // The state is not printed again after a line that fails to parse.
        continue;
    }
    Console.WriteLine(scene.Describe());
}

public class Scene
{
    /// <summary>
    /// At 0.05 seconds a frame, one second is 20 frames.
    /// </summary>
    public const float FrameLength = 0.05f;
    public readonly GameObject TargetCanvas = new GameObject("TargetCanvas");
    /// <summary>
    /// Field initializers run before the constructor body, and each new GameObject is appended to
    /// GameObject.all. Engine.Frame walks that list in order, so behaviours update in the order
    /// they are declared here.
    /// </summary>
    public readonly Animator Brochure = Add<Animator>("Brochure"), LogoAnim = Add<Animator>("Logo");
    public readonly Toggle AboutToggle = Add<Toggle>("AboutUsToggle"), ContactToggle = Add<Toggle>("ContactUsToggle");
    public readonly Swipe SwipeScript = Add<Swipe>("Swipe");
    public readonly LinkClicker Links = Add<LinkClicker>("Links");
    public readonly IconPreview Icons = Add<IconPreview>("IconPreview");
    public readonly Animator[] AboutCards, ContactCards;
    public readonly CardController About, Contact;
    public readonly LogoTEH Target;

    public Scene()
    {
        // The sprites are set before the first frame, when IconPreview makes one child per sprite.
        Icons.icons = new[] { new Sprite(), new Sprite(), new Sprite() }; // blank placeholders
        About = CardSet("AboutUs", out AboutCards);
        Contact = CardSet("ContactUs", out ContactCards);
        // Contact is hidden before the first frame, so its behaviour gets no Awake or Start until
        // SetActive(true) enables it.
        Contact.gameObject.SetActive(false);
        SwipeScript.CC = About;
        // ImageTarget is created last, so its behaviour runs after the cards' and the swipe's in
        // every frame.
        Target = Add<LogoTEH>("ImageTarget");
        // The fields are filled by name before the first frame, so they are in place when the
        // target's Awake and Start run.
        foreach ((string field, object value) in new (string, object)[] { ("Anim", Brochure), ("LogoAnim", LogoAnim),
            ("TargetCanvas", TargetCanvas), ("ContactUsCards", Contact.gameObject), ("AboutUsCards", About.gameObject),
            ("ContactUsToggle", ContactToggle), ("AboutUsToggle", AboutToggle), ("SwipeScript", SwipeScript) })
            Engine.Set(Target, field, value);
        Engine.Frame(FrameLength);
    }

    static CardController CardSet(string name, out Animator[] cards)
    {
        CardController controller = Add<CardController>(name);
        // Makes three Animator GameObjects, for example AboutUsCard0 to AboutUsCard2.
        cards = Enumerable.Range(0, 3).Select(i => Add<Animator>(name + "Card" + i)).ToArray();
        Engine.Set(controller, "Cards", cards);
        return controller;
    }

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    public void Wait(float seconds)
    {
        // The count is rounded: 1.2 seconds gives 24 frames, and 0 or a negative time gives none.
        for (int i = (int)Math.Round(seconds / FrameLength); i > 0; i--)
            Engine.Frame(FrameLength);
    }

    // One finger down at the first point, moved and lifted at the second, a frame each.
    public void Drag(float x1, float y1, float x2, float y2)
    {
        Finger(TouchPhase.Began, x1, y1);
        Finger(TouchPhase.Moved, x2, y2);
        Finger(TouchPhase.Ended, x2, y2);
        // Without this, the Ended touch would stay in Input and be seen again in every later
        // frame.
        Input.touches = new Touch[0];
    }

    // This frame's touch: that many fingers at one point.
    public static void Finger(TouchPhase phase, float x, float y, int fingers = 1)
    {
        // Every finger is the same touch at the same point, so fingers = 2 gives touchCount 2.
        Input.touches = Enumerable.Repeat(new Touch { phase = phase, position = new Vector3 { x = x, y = y } }, fingers).ToArray();
        Engine.Frame(FrameLength);
    }

    public string Describe()
    {
        // Whichever set is not About is reported as Contact, based only on About's activeSelf.
        bool about = About.gameObject.activeSelf;
        return $"canvas {(TargetCanvas.activeSelf ? "shown" : "hidden")} | brochure {State(Brochure)} | logo {State(LogoAnim)}"
            + $" | toggles about {AboutToggle.isOn}, contact {ContactToggle.isOn} | {(about ? "About us" : "Contact us")}: card "
            + $"{(about ? About : Contact).CurrentCard} [{string.Join(", ", (about ? AboutCards : ContactCards).Select(State))}]";
    }

    /// <summary>
    /// An animator that has never played reports "-".
    /// </summary>
    static string State(Animator animator) => animator.state ?? "-";
}
