/*
 * Runs the in-game menus for pause, options, level failed and level completed as an integer state
 * machine that advances one step per OnGUI call. Update records key releases for Escape, Backspace
 * and Return or RightArrow as flags, and OnGUI reads them. Other scripts start a menu through
 * EnterPause, ExitPause, EnterFailed or EnterCompleted, which set the state and usually start an
 * iTween camera fade. Each menu goes through Enter, Entering (draw until Done), Active (act on the
 * selected option id) and Exiting (draw until Done, then jump to nextState). Quitting waits for
 * the HUD or a real-time delay before saving GameStatus and reloading the menu, and restarting
 * waits 0.5 s of real time before Game.RestartLevel.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class MenuSystem2 : MonoBehaviour
{
    /// <summary>
    /// State codes. 11 to 13 are not assigned. OnGUI's Escape switch and ExitPause match whole
    /// groups of these codes, so a new menu state has to be added to those case lists as well.
    /// </summary>
    private const int StateStart = 0;
    private const int StatePlaying = 1;
    private const int StatePauseEnter = 2;
    private const int StatePauseEntering = 3;
    private const int StatePauseActive = 4;
    private const int StatePauseExiting = 5;
    private const int StateExitFromPause = 6;
    private const int StateExitFromFailed = 7;
    private const int StateExitFromCompleted = 8;
    private const int StateWaitHudDone = 9;
    private const int StateWaitExitDelay = 10;
    private const int StateOptionsEnter = 14;
    private const int StateOptionsEntering = 15;
    private const int StateOptionsActive = 16;
    private const int StateOptionsExiting = 17;
    private const int StateFailedEnter = 18;
    private const int StateFailedEntering = 19;
    private const int StateFailedActive = 20;
    private const int StateFailedExiting = 21;
    private const int StateCompletedEnter = 22;
    private const int StateCompletedEntering = 23;
    private const int StateCompletedActive = 24;
    private const int StateCompletedExiting = 25;
    private const int StateNextLevelWait = 26;
    private const int StateNextLevelFade = 27;
    private const int StateRestartWait = 28;
    private const int StateNextLevelLoading = 29;

    /// <summary>
    /// Static handle for other scripts, set in Awake and left out of serialization.
    /// </summary>
    [System.NonSerialized]
    public static MenuSystem2 instance;

    /// <summary>
    /// Menus assigned in the inspector. Options are looked up by position: pause option 3, options
    /// 0 to 2, completed options 5 and 6. Reordering a menu's options changes which item this code
    /// drives.
    /// </summary>
    public Menu pauseMenu;
    public Menu optionsMenu;
    public Menu failedMenu;
    public Menu completedMenu;

    private int state;
    /// <summary>
    /// The state an Exiting state switches to once its menu's exit animation reports Done.
    /// </summary>
    private int nextState;
    /// <summary>
    /// Taken from Time.realtimeSinceStartup, so the delays measured from it still run while the
    /// game's time scale is paused.
    /// </summary>
    private float startTime;
    /// <summary>
    /// The state the options menu returns to: StatePauseEnter when opened from the pause menu,
    /// StatePlaying when ExitPause closes it.
    /// </summary>
    private int optionsBackState;
    private Hashtable enterPauseArgs;
    /// <summary>
    /// Set on every Update from GetKeyUp. Escape and restart are cleared at the end of each OnGUI
    /// call; nextKeyPressed is cleared only when consumed.
    /// </summary>
    private bool escapeKeyPressed;
    private bool restartKeyPressed;
    /// <summary>
    /// Once set, Escape no longer changes state, so a second press cannot restart an exit already
    /// under way.
    /// </summary>
    private bool exiting;
    private bool nextKeyPressed;
    /// <summary>
    /// The completed menu's NEXT item. EnterCompleted sets it and StateCompletedActive reads it, so
    /// EnterCompleted must run first.
    /// </summary>
    private MenuOption nextOption;
    private int menuLevel;

    /// <summary>
    /// Registers the singleton, builds the pause fade arguments once, and starts with the cursor
    /// hidden and auto-hide on inactivity turned off.
    /// </summary>
    void Awake()
    {
        instance = this;
        enterPauseArgs = new Hashtable();
        // iTween CameraFadeTo hash: fade to amount 0.35 over 0.5 s, with ignoretimescale so it
        // still animates while the game is paused.
        enterPauseArgs.Add("time", 0.5f);
        enterPauseArgs.Add("amount", 0.35f);
        enterPauseArgs.Add("ignoretimescale", true);
        if (Mouse.instance) Mouse.instance.SetHideCursorOnInactivity(false);
        Screen.showCursor = false;
    }

    void Start()
    {
        state = StateStart;
        menuLevel = Application.levelCount - 1;
    }

    /// <summary>
    /// GetKeyUp is true only in the frame of the release, so each flag holds for one frame unless
    /// OnGUI clears it sooner.
    /// </summary>
    void Update()
    {
        escapeKeyPressed = Input.GetKeyUp(KeyCode.Escape);
        restartKeyPressed = Input.GetKeyUp(KeyCode.Backspace);
        nextKeyPressed = Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.RightArrow);
    }

    /// <summary>
    /// Runs the switch step for the current state first, then the two global key checks below
    /// (restart while playing, and Escape from any state). A state set here is acted on at the next
    /// call.
    /// </summary>
    void OnGUI()
    {
        MenuOption option = null;
        string id;
        float elapsed;

        switch (state)
        {
            // The first call hides the cursor and moves straight to playing.
            case StateStart:
                Screen.showCursor = false;
                state = StatePlaying;
                break;

            // No menu is shown; only the global restart and Escape checks act in this state.
            case StatePlaying:
                break;

            // Shows the cursor and keeps it visible. Option 3 is only active once
            // Game.instance.started is true.
            case StatePauseEnter:
            {
                Screen.showCursor = true;
                if (Mouse.instance) Mouse.instance.SetHideCursorOnInactivity(false);
                // Option 3 is the item hidden when the game has not started, matching the started
                // check on Backspace below.
                MenuOption repeatOption = pauseMenu.GetOptions()[3] as MenuOption;
                repeatOption.gameObject.SetActive(Game.instance.started);
                pauseMenu.gameObject.SetActive(true);
                pauseMenu.Enter();
                state = StatePauseEntering;
                break;
            }

            case StatePauseEntering:
                pauseMenu.Draw();
                if (pauseMenu.Done()) state = StatePauseActive;
                break;

            // GetSelectedOption returning null leaves id null, so none of the branches run that
            // call.
            case StatePauseActive:
                pauseMenu.Draw();
                option = pauseMenu.GetSelectedOption();
                id = option != null ? option.GetId() : null;
                // Backspace counts as REPEAT only after the game has started. The flag is cleared
                // so it is not handled again later in this call.
                if (Game.instance.started && restartKeyPressed)
                {
                    id = "REPEAT";
                    FXController.PlayFX(HUD.instance.timer.pauseAudio);
                    restartKeyPressed = false;
                }
                if (id == "PAUSE_RESUME")
                {
                    // State is left as it is here; the pause menu is closed through ExitPause.
                    Game.instance.TogglePause();
                }
                else if (id == "PAUSE_OPTIONS")
                {
                    pauseMenu.Exit();
                    state = StatePauseExiting;
                    nextState = StateOptionsEnter;
                    // Back from options replays the full pause enter sequence instead of jumping
                    // to the Active state.
                    optionsBackState = StatePauseEnter;
                }
                else if (id == "PAUSE_EXIT")
                {
                    pauseMenu.Exit();
                    state = StatePauseExiting;
                    nextState = StateExitFromPause;
                }
                else if (id == "REPEAT")
                {
                    // Starts the HUD exit, the fade to black and the pause menu exit together.
                    // startTime is set now, so StateRestartWait's 0.5 s counts from this click and
                    // includes the menu's exit animation. For example, a click at 12.0 s restarts
                    // on the first call at or after 12.5 s, once the menu is Done.
                    Game.instance.TogglePauseExceptMusic();
                    HUD.instance.SetExitFlags(true, true, true);
                    HUD.instance.Exit();
                    Game.instance.FadeToBlack();
                    pauseMenu.Exit();
                    state = StatePauseExiting;
                    nextState = StateRestartWait;
                    HUD.instance.SetEnterFlags(true, true, true);
                    startTime = Time.realtimeSinceStartup;
                }
                break;

            // Cursor auto-hide is turned back on as the menu leaves. The menu object is
            // deactivated only after its animation is Done.
            case StatePauseExiting:
                if (Mouse.instance) Mouse.instance.SetHideCursorOnInactivity(true);
                pauseMenu.Draw();
                if (pauseMenu.Done())
                {
                    pauseMenu.gameObject.SetActive(false);
                    state = nextState;
                }
                break;

            // Sets the icons of options 0 and 1 from the music and fx preferences. Option 2 is
            // handled only when the menu has more than two options.
            case StateOptionsEnter:
            {
                optionsMenu.gameObject.SetActive(true);
                MenuOption optionItem = optionsMenu.GetOptions()[0] as MenuOption;
                optionItem.SetCurrentIconIndex(Preferences.instance.music);
                optionItem = optionsMenu.GetOptions()[1] as MenuOption;
                optionItem.SetCurrentIconIndex(Preferences.instance.fx);
                if (optionsMenu.GetOptions().length > 2)
                {
                    optionItem = optionsMenu.GetOptions()[2] as MenuOption;
                    int control = Preferences.instance.control;
                    // Clamps the stored control index to the icons that exist and writes it back.
                    // With 3 icons (0 to 2), a stored 5 becomes 0; a stored 2 is kept.
                    control = control <= optionItem.GetIcons().length - 1 ? control : 0;
                    Preferences.instance.control = control;
                    optionItem.SetCurrentIconIndex(Preferences.instance.control);
                }
                optionsMenu.Enter();
                state = StateOptionsEntering;
                Preferences.instance.ConfigMultitouch();
                break;
            }

            case StateOptionsEntering:
                optionsMenu.Draw();
                if (optionsMenu.Done()) state = StateOptionsActive;
                break;

            case StateOptionsExiting:
                optionsMenu.Draw();
                if (optionsMenu.Done())
                {
                    optionsMenu.gameObject.SetActive(false);
                    state = optionsBackState;
                }
                break;

            // Each changed setting is saved at once and applied immediately, so leaving with BACK
            // needs no further step.
            case StateOptionsActive:
                optionsMenu.Draw();
                option = optionsMenu.GetSelectedOption();
                id = option != null ? option.GetId() : null;
                if (id == "OPTIONS_CONTROL")
                {
                    Preferences.instance.control = option.GetCurrentIconIndex();
                    Preferences.instance.Save();
                    Preferences.instance.ConfigMultitouch();
                }
                else if (id == "OPTIONS_MUSIC")
                {
                    Preferences.instance.music = option.GetCurrentIconIndex();
                    Preferences.instance.Save();
                    MusicController.instance.Configure();
                }
                else if (id == "OPTIONS_FX")
                {
                    Preferences.instance.fx = option.GetCurrentIconIndex();
                    Preferences.instance.Save();
                    // A change to the fx setting also reconfigures the music controller before
                    // reconfiguring every FX source.
                    MusicController.instance.Configure();
                    FXController.ConfigureAll();
                }
                else if (id == "BACK")
                {
                    optionsMenu.Exit();
                    state = StateOptionsExiting;
                }
                break;

            // Quits from pause or play. Teletype and Countdown get their exit calls too, and the
            // switch to the menu waits for the HUD to report Done.
            case StateExitFromPause:
                exiting = true;
                Game.instance.ExitToMenu(true, true, true);
                Teletype.instance.Exit();
                Countdown.instance.Exit();
                state = StateWaitHudDone;
                break;

            // Failed and completed quits pass false flags to ExitToMenu and wait a fixed 0.5 s
            // instead of waiting for the HUD.
            case StateExitFromFailed:
                exiting = true;
                Game.instance.ExitToMenu(false, false, false);
                startTime = Time.realtimeSinceStartup;
                state = StateWaitExitDelay;
                break;

            case StateExitFromCompleted:
                exiting = true;
                Game.instance.ExitToMenu(false, false, false);
                startTime = Time.realtimeSinceStartup;
                state = StateWaitExitDelay;
                break;

            // Polled every call. Progress is saved and the menu reloaded as soon as the HUD's exit
            // has finished.
            case StateWaitHudDone:
                Screen.showCursor = false;
                if (HUD.instance.Done())
                {
                    GameStatus.instance.Save();
                    Game.instance.ReloadMenu();
                }
                break;

            // With startTime at 30.0 s, the save and reload happen on the first call at or after
            // 30.5 s of real time.
            case StateWaitExitDelay:
                Screen.showCursor = false;
                elapsed = Time.realtimeSinceStartup - startTime;
                if (elapsed >= 0.5f)
                {
                    GameStatus.instance.Save();
                    Game.instance.ReloadMenu();
                }
                break;

            case StateFailedEnter:
                Screen.showCursor = true;
                if (Mouse.instance) Mouse.instance.SetHideCursorOnInactivity(false);
                failedMenu.gameObject.SetActive(true);
                failedMenu.Enter();
                state = StateFailedEntering;
                break;

            case StateFailedEntering:
                failedMenu.Draw();
                if (failedMenu.Done()) state = StateFailedActive;
                break;

            // Backspace or Return/RightArrow both count as REPEAT here, with no started check.
            case StateFailedActive:
                failedMenu.Draw();
                option = failedMenu.GetSelectedOption();
                id = option != null ? option.GetId() : null;
                if (restartKeyPressed || nextKeyPressed)
                {
                    id = "REPEAT";
                    FXController.PlayFX(HUD.instance.timer.pauseAudio);
                    restartKeyPressed = false;
                    nextKeyPressed = false;
                }
                if (id == "REPEAT")
                {
                    HUD.instance.SetExitFlags(false, false, false);
                    HUD.instance.Exit();
                    Game.instance.FadeToBlack();
                    failedMenu.Exit();
                    state = StateFailedExiting;
                    nextState = StateRestartWait;
                    HUD.instance.SetEnterFlags(true, true, true);
                    startTime = Time.realtimeSinceStartup;
                }
                else if (id == "EXIT")
                {
                    failedMenu.Exit();
                    state = StateFailedExiting;
                    nextState = StateExitFromFailed;
                }
                break;

            case StateFailedExiting:
                if (Mouse.instance) Mouse.instance.SetHideCursorOnInactivity(true);
                failedMenu.Draw();
                if (failedMenu.Done())
                {
                    failedMenu.gameObject.SetActive(false);
                    state = nextState;
                    // The level restarts here directly only when nextState is StatePlaying. The
                    // REPEAT path goes through StateRestartWait instead.
                    if (nextState == StatePlaying) Game.instance.RestartLevel();
                }
                break;

            case StateCompletedEnter:
                Screen.showCursor = true;
                if (Mouse.instance) Mouse.instance.SetHideCursorOnInactivity(false);
                completedMenu.gameObject.SetActive(true);
                completedMenu.Enter();
                state = StateCompletedEntering;
                break;

            case StateCompletedEntering:
                completedMenu.Draw();
                if (completedMenu.Done())
                {
                    // Progress is saved once, at the moment the completed menu finishes entering.
                    GameStatus.instance.Save();
                    state = StateCompletedActive;
                }
                break;

            case StateCompletedActive:
                completedMenu.Draw();
                option = completedMenu.GetSelectedOption();
                id = option != null ? option.GetId() : null;
                // Backspace takes priority. The next keys count only while the NEXT option is
                // active, which EnterCompleted allows only when the following level was unlocked.
                if (restartKeyPressed)
                {
                    id = "REPEAT";
                    FXController.PlayFX(HUD.instance.timer.pauseAudio);
                    restartKeyPressed = false;
                }
                else if (nextKeyPressed && nextOption.gameObject.activeInHierarchy)
                {
                    id = "NEXT";
                    FXController.PlayFX(HUD.instance.timer.pauseAudio);
                    nextKeyPressed = false;
                }
                if (id == "EXIT")
                {
                    completedMenu.Exit();
                    state = StateCompletedExiting;
                    nextState = StateExitFromCompleted;
                }
                else if (id == "REPEAT")
                {
                    HUD.instance.SetEnterFlags(true, true, true);
                    completedMenu.Exit();
                    state = StateCompletedExiting;
                    nextState = StateRestartWait;
                    Game.instance.FadeToBlack();
                    startTime = Time.realtimeSinceStartup;
                }
                else if (id == "NEXT")
                {
                    // Loading starts right away while the camera fade goes to 0 over 0.5 s.
                    // StateNextLevelWait then times the rest of the sequence from startTime.
                    PlayerController.instance.Elevate();
                    completedMenu.Exit();
                    state = StateCompletedExiting;
                    nextState = StateNextLevelWait;
                    Game.instance.LoadNextLevel();
                    iTween.CameraFadeTo(0f, 0.5f);
                    startTime = Time.realtimeSinceStartup;
                }
                break;

            case StateCompletedExiting:
                completedMenu.Draw();
                if (completedMenu.Done())
                {
                    completedMenu.gameObject.SetActive(false);
                    state = nextState;
                }
                break;

            // Once 0.5 s of real time has passed since startTime, the level restarts and play
            // resumes without a menu.
            case StateRestartWait:
                elapsed = Time.realtimeSinceStartup - startTime;
                if (elapsed >= 0.5f)
                {
                    Game.instance.RestartLevel();
                    state = StatePlaying;
                }
                break;

            // If NEXT was chosen at 20.0 s, the fade to full starts at 20.75 s, and the state
            // moves to loading 1 s later, at 21.75 s.
            case StateNextLevelWait:
                elapsed = Time.realtimeSinceStartup - startTime;
                if (elapsed >= 0.75f)
                {
                    startTime = Time.realtimeSinceStartup;
                    iTween.CameraFadeTo(1f, 1f);
                    state = StateNextLevelFade;
                }
                break;

            case StateNextLevelFade:
                elapsed = Time.realtimeSinceStartup - startTime;
                if (elapsed >= 1f) state = StateNextLevelLoading;
                break;

            case StateNextLevelLoading:
                // Keeps the cursor hidden on every call while this state lasts.
                Screen.showCursor = false;
                if (Mouse.instance) Mouse.instance.SetHideCursorOnInactivity(false);
                if (LevelLoader.instance.IsLevelLoaded())
                {
                }
                break;
        }

        // Backspace during play, after the game has started, restarts at once without showing the
        // pause menu, using the same HUD exit, fade and 0.5 s wait as the pause REPEAT.
        if (state == StatePlaying && restartKeyPressed && Game.instance.started)
        {
            Game.instance.restarting = true;
            FXController.PlayFX(HUD.instance.timer.pauseAudio);
            HUD.instance.SetExitFlags(true, true, true);
            HUD.instance.Exit();
            Game.instance.FadeToBlack();
            pauseMenu.Exit();
            state = StateRestartWait;
            HUD.instance.SetEnterFlags(true, true, true);
            startTime = Time.realtimeSinceStartup;
        }

        // Escape quits from almost any state. The failed and completed groups use their own exit
        // states, and every other state, including playing, pause, options and restart waits,
        // exits as if from pause.
        if (escapeKeyPressed && !exiting)
        {
            FXController.PlayFX(HUD.instance.timer.pauseAudio);
            switch (state)
            {
                case StateFailedEnter:
                case StateFailedEntering:
                case StateFailedActive:
                case StateFailedExiting:
                    state = StateExitFromFailed;
                    break;
                case StateCompletedEnter:
                case StateCompletedEntering:
                case StateCompletedActive:
                case StateCompletedExiting:
                    state = StateExitFromCompleted;
                    break;
                default:
                    state = StateExitFromPause;
                    break;
            }
        }

        // Unity can call OnGUI more than once per frame, so these flags are cleared here to make a
        // single key release act only once.
        escapeKeyPressed = false;
        restartKeyPressed = false;
    }

    /// <summary>
    /// Starts the pause fade; the menu appears on the next OnGUI call.
    /// </summary>
    public void EnterPause()
    {
        iTween.CameraFadeTo(enterPauseArgs);
        state = StatePauseEnter;
    }

    /// <summary>
    /// Closes whichever of the options or pause menus is open and returns to StatePlaying. In any
    /// other state it does nothing.
    /// </summary>
    public void ExitPause()
    {
        switch (state)
        {
            case StateOptionsEnter:
            case StateOptionsEntering:
            case StateOptionsActive:
            case StateOptionsExiting:
                state = StateOptionsExiting;
                optionsMenu.Exit();
                // Set after Exit so that the options menu, once it is Done, goes straight to
                // playing rather than reopening pause.
                optionsBackState = StatePlaying;
                break;
            case StatePauseEnter:
            case StatePauseEntering:
            case StatePauseActive:
            case StatePauseExiting:
                state = StatePauseExiting;
                pauseMenu.Exit();
                nextState = StatePlaying;
                break;
        }
    }

    /// <summary>
    /// Fades the camera to 0.35 over 0.5 s and opens the failed menu on the next OnGUI call.
    /// </summary>
    public void EnterFailed()
    {
        iTween.CameraFadeTo(0.35f, 0.5f);
        state = StateFailedEnter;
    }

    /// <summary>
    /// Updates level status and crowns, then tries to unlock the next level. Option 5 (NEXT) is
    /// shown only if the unlock succeeded, and option 6's isHead follows the same result.
    /// </summary>
    public void EnterCompleted()
    {
        GameStatus status = GameStatus.instance;
        status.UpdateCurrentLevelStatus();
        status.UpdateCrowns();
        bool unlocked = status.UnlockNextLevel();
        MenuSubtitle.instance.UpdateText2();
        nextOption = completedMenu.GetOptions()[5] as MenuOption;
        nextOption.gameObject.SetActive(unlocked);
        MenuOption2 headOption = completedMenu.GetOptions()[6] as MenuOption2;
        headOption.isHead = unlocked;
        // Layout is redone after the visibility changes so the positions take the shown or hidden
        // NEXT item into account.
        completedMenu.LayoutOptions();
        iTween.CameraFadeTo(0.35f, 0.5f);
        state = StateCompletedEnter;
    }
}
