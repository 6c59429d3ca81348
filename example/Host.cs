using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The host's side of the engine: input held for some frames, clicks, and the screen as text.</summary>
public static class Host
{
    public static void Hold(KeyCode key, int frames)
    {
        Engine.keys.Add(key);
        Engine.Step(frames);
        Engine.keys.Remove(key);
    }

    /// <summary>One still finger at screen x for some frames.</summary>
    public static void Touch(float x, int frames)
    {
        Engine.touches.Add(new Touch { phase = TouchPhase.Stationary, position = new Vector2(x, 0) });
        Engine.Step(frames);
        Engine.touches.Clear();
    }

    /// <summary>A scene is seen, and can be clicked, once its first frame has run.</summary>
    static void Settle()
    {
        if (Engine.fresh)
            Engine.Step();
    }

    /// <summary>Clicks the active Button or Toggle on the object so named, in the next frame.</summary>
    public static bool Click(string name)
    {
        Settle();
        GameObject target = Engine.Live().FirstOrDefault(g => g.name == name && g.GetComponent<Selectable>()?.drawn == true);
        if (target == null)
            return false;
        Engine.Click(target);
        Engine.Step();
        return true;
    }

    public static string Look()
    {
        Settle();
        StringBuilder screen = new StringBuilder("== " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " ==\n");
        foreach (GameObject go in Engine.Live().Where(g => g.activeInHierarchy).ToList())
        {
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled && text.text != "")
                screen.Append(go.name + ": " + text.text + "\n");
            Selectable button = go.GetComponent<Selectable>();
            if (button != null && button.drawn)
                screen.Append("[" + go.name + "]" + (button is Toggle toggle ? (toggle.isOn ? " on" : " off") : "") + (button.interactable ? "" : " locked") + "\n");
            Image image = go.GetComponent<Image>();
            if (image != null && image.color != Color.white)
                screen.Append(go.name + " is tinted\n");
            if (go.GetComponent<BoxCollider2D>() != null && go.tag != "Player")
                screen.Append(go.name + " at " + go.transform.position + "\n");
            Animator animator = go.GetComponent<Animator>();
            if (animator != null && animator.lastTrigger != null && text == null && button == null)
                screen.Append(go.name + " ~ " + animator.lastTrigger + "\n");
        }
        if (InGameManager.gm != null && InGameManager.gm.player1 != null)
        {
            screen.Append("players " + InGameManager.gm.player1.name + " at " + InGameManager.gm.player1.transform.position + " and " + InGameManager.gm.player2.name + " at " + InGameManager.gm.player2.transform.position + "\n");
            screen.Append("camera at " + Camera.main.transform.position + ", size " + Camera.main.orthographicSize.ToString("0.0") + "\n");
        }
        return screen.ToString();
    }
}
