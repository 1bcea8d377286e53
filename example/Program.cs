/*
 * Drives the game from standard input as a script. It loads saved prefs, registers and loads the
 * title, then for each command presses a key, clicks a button or just waits, runs that much game
 * time and prints a one-line status. A rise in States' reset count marks a lost level.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Starts the game at the title and plays it with the commands typed on standard input, one a
// line: a key name (held for one frame), "click NAME" or "wait SECONDS". After each command it runs
// a little game time and prints what a player would see.
public static class Program
{
    public static void Main()
    {
        States.isMobile = false;
        PlayerPrefs.Load("PlayerPrefs.txt");
        Scenes.Register();
        SceneManager.LoadScene(0);
        Scenes.Run(0.5f);
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without running any game time.
            if (line == "" || line.StartsWith("#")) continue;
            int resets = States.amountOfResetsOnLevel;
            // Every command except wait runs 1.5 s of game time after it.
            float seconds = 1.5f;
            if (line.StartsWith("wait "))
            {
                // Invariant culture makes "0.5" parse the same in every locale.
                seconds = float.Parse(line.Substring(5), System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (line.StartsWith("click "))
            {
                // A failed click still runs the default 1.5 s.
                if (!Scenes.Click(line.Substring(6))) Console.WriteLine("no active button " + line.Substring(6));
            }
            else if (Enum.TryParse(line, out KeyCode key))
            {
                Input.SetKeys(key);
            }
            else
            {
                Console.WriteLine("unknown command: " + line);
                continue;
            }
            Scenes.Run(seconds);
            string status = Status();
            // A reset during the run means the level was lost and restarted.
            if (States.amountOfResetsOnLevel > resets) status += ", lost and restarted";
            Console.WriteLine(status);
        }
    }

    static string Status()
    {
        int scene = SceneManager.GetActiveScene().buildIndex;
        if (scene == 0)
        {
            GameObject prompt = GameObject.Find("Start text");
            return "title" + (prompt != null ? ": " + prompt.GetComponent<Text>().text : "");
        }
        if (scene == 1)
        {
            GameObject sign = GameObject.Find("World name");
            GameObject unlock = GameObject.Find("World unlock");
            return "world select: world " + States.currentWorldSelected
                + (sign != null ? ", " + sign.GetComponent<Text>().text : "")
                + (unlock != null ? ", locked " + unlock.GetComponent<Text>().text : "");
        }
        if (scene == 2) return "level select: world " + States.currentWorldSelected;
        // Any scene past the level select is reported as a level.
        string text = "level " + (scene - States.levelsBeforeStart + 1);
        GameObject ball = GameObject.FindWithTag("Player");
        text += ball != null
            ? ": ball (" + Mathf.Round(ball.transform.position.x) + ", " + Mathf.Round(ball.transform.position.y) + ")"
            : ": ball in the goal";
        text += ", moves " + GameObject.Find("Level menu").GetComponent<generalMenu>().MoveCounter.GetComponent<Text>().text;
        if (States.won) text += ", won, " + States.tempStars + " stars";
        return text;
    }
}
