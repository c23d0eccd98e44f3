/*
 * Starts and drives this game's scripts on the stub engine in place of Unity. Launch resets the
 * host and sets an 800x480 screen. It then makes the ads manager object ahead of the scene, and
 * Build creates each page's objects by name so that the scripts find them. Frame advances the host
 * one step. When a LoadLevel during that step changed Application.loadedLevelName, Frame builds
 * the new scene. Tap and Key set input that lasts for the next frame only, because Host.Frame
 * clears it at the end.
 */
using UnityEngine;

// Does Unity's part: builds the scenes of this game's scripts and runs their frames. The example and
// the tests both start the game here.
public static class Scenes
{
    /// <summary>
    /// The scene last passed to Build, known or not; Frame compares it with
    /// Application.loadedLevelName, so an unknown scene is reported on one frame, not on every
    /// frame after.
    /// </summary>
    static string built;

    // Starts the app fresh on the named scene, with the kept ads manager object.
    public static void Launch(string scene)
    {
        // Reset destroys every object, kept ones too, and clears timers, saved settings and
        // sign-in, so the manager made next starts as on a fresh device.
        Host.Reset();
        Screen.width = 800;
        Screen.height = 480;
        // Made before the scene's objects, so it comes first in GameObject.all and its Start runs
        // first on the next frame.
        GameObject manager = new GameObject("BribeviaAdsManager");
        manager.AddComponent<BribeviaAdsManager>();
        manager.AddComponent<BribeviaMoreGames>();
        // Set directly rather than through LoadLevel, so nothing is unloaded and no frame passes.
        Application.loadedLevelName = scene;
        Build(scene);
    }

    // One frame; a scene that the frame loaded is built when this example has it.
    public static void Frame(float seconds = 0.05f)
    {
        // Host.Frame applies a LoadLevel at its own end, so the new name is already visible on the
        // next line.
        Host.Frame(seconds);
        if (Application.loadedLevelName != built && !Build(Application.loadedLevelName))
            Debug.Log("(scene " + built + " is not part of this example)");
    }

    public static void Wait(float seconds)
    {
        // Steps of 0.05 s, so Wait(1) gives about 20 frames; since 0.05f is not exact, the summed
        // t can land a hair off a whole number and change the count by one.
        for (float t = 0; t < seconds; t += 0.05f)
            Frame();
    }

    public static void Tap(float x, float y)
    {
        // Screen pixels from the bottom left; Host.Frame sends OnMouseDown to every active
        // GUITexture whose screen rect holds this point, then clears mouseDown.
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mouseDown = true;
        Frame();
    }

    public static void Key(KeyCode key)
    {
        // Lasts one frame: Host.Frame sets it back to null.
        Input.key = key;
        Frame();
    }

    static bool Build(string scene)
    {
        // Set before the switch, so an unknown name also counts as built and is not retried.
        built = scene;
        switch (scene)
        {
            case "menupage":
                Buttons("play_btn", "settings_btn", "store_btn", "moregames_btn", "achive", "leader", "upgrade", "adfreebtn1", "promocodebtn");
                return true;
            case "facts":
                Factspage page = new GameObject("facts").AddComponent<Factspage>();
                // One object per fact string, fact k holding FACTS_STR[k-1], all inactive; which
                // one shows is left to the Factspage script.
                page.factsarr = new GameObject[Factspage.FACTS_STR.Length];
                for (int i = 0; i < page.factsarr.Length; i++)
                {
                    page.factsarr[i] = new GameObject("fact" + (i + 1));
                    page.factsarr[i].AddComponent<GUIText>().text = Factspage.FACTS_STR[i];
                    page.factsarr[i].transform.position = new Vector3(0.1f, 0.5f, 1);
                    page.factsarr[i].SetActive(false);
                }
                Buttons("factsnext", "fbsharefacts", "Whatsappfacts");
                return true;
            case "store":
                Textures("storebg", "noadd", "unlockbows", "levelunlock", "buyNoAds", "buyAllBows", "buyAllBowsLevels", "homebtn", "moregames_btn");
                GameObject.Find("moregames_btn").AddComponent<onbtnclick>();
                new GameObject("store").AddComponent<StoreScript>();
                return true;
            case "levelcomplete":
                // home_btn is parented to this page, so it is active only while the page object
                // is, since activeInHierarchy follows the parent.
                Transform levelPage = new GameObject("levelcomplete").AddComponent<levelcompleteScript>().transform;
                Textures("home_btn");
                GameObject.Find("home_btn").transform.parent = levelPage;
                foreach (string name in new[] { "score_text", "bonusscore_text", "totalscore_text", "timeplayer_text", "coinsearned_text" })
                    new GameObject(name).AddComponent<GUIText>();
                Textures("nextbtn_texture", "fbinvite", "moregames_btn", "store_btn", "lc_bg_black", "lc_main", "achive", "leader");
                GameObject.Find("moregames_btn").AddComponent<onbtnclick>();
                GameObject beep = new GameObject("beep");
                beep.AddComponent<AudioSource>();
                // The clip's name is what AudioSource.Play prints.
                beep.AddComponent<beepcontrol>().beepsound = new AudioClip { name = "beep" };
                return true;
            case "bonus":
                GameObject popup = new GameObject("bonus");
                Textures("bonus_popup", "lc_bg_black");
                // Parented so that deactivating the bonus object hides the popup with it.
                GameObject.Find("bonus_popup").transform.parent = popup.transform;
                popup.AddComponent<bonusPopupScript>();
                return true;
            case "ropejar":
                new GameObject("ropejar").AddComponent<RopeJarAnimScript>();
                return true;
        }
        // Frame then prints that the scene is not part of this example; Launch ignores the result.
        return false;
    }

    // GUITextures that the page's script places.
    static void Textures(params string[] names)
    {
        // pixelInset stays zero until the page's script sets it, and until then no tap can land
        // inside the empty rect.
        foreach (string name in names)
            new GameObject(name).AddComponent<GUITexture>();
    }

    // A row of 60 px buttons near the bottom of the screen, each handled by onbtnclick.
    static void Buttons(params string[] names)
    {
        for (int i = 0; i < names.Length; i++)
        {
            GameObject button = new GameObject(names[i]);
            button.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 60, 60);
            // Button i sits at x = (0.02 + 0.11 i) of the width, e.g. play_btn at 16..76 px and
            // settings_btn at 104..164 px, all at 48..108 px up on the 800x480 screen.
            button.transform.position = new Vector3(0.02f + 0.11f * i, 0.1f, 1);
            button.AddComponent<onbtnclick>();
        }
    }
}
