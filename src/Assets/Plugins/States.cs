/// <summary>
/// Declares serializable enums that hold only named constants, with no logic. No member has an
/// explicit value, so each one's underlying int is its position counted from zero, and each type's
/// default value is its first member.
/// </summary>
[System.Serializable]
public enum BootStates {
    /// <summary>
    /// Enter is 0, so an unassigned BootStates field reads as Enter.
    /// </summary>
    Enter,
    DoHack,
    FinishHack,
    Exit
}
[System.Serializable]
public enum CheckpointsStates {
    /// <summary>
    /// None is 0, so a new field of this type defaults to None, as in every enum here that starts
    /// with None.
    /// </summary>
    None,
    Enter,
    Exit,
    Done
}
[System.Serializable]
public enum ComputerControls {
    Keys,
    Mouse,
    Trackpad
}
[System.Serializable]
public enum CountdownStates {
    None,
    Counting,
    Exit,
    Done
}
[System.Serializable]
public enum DamageStates {
    None,
    Emitting
}
[System.Serializable]
public enum DeathStates {
    None,
    Explosion,
    Clear
}
[System.Serializable]
public enum EndStates {
    None,
    Exiting
}
[System.Serializable]
public enum EnergyStates {
    None,
    Enter,
    Exit,
    Done
}
[System.Serializable]
public enum EvilBallStates {
    /// <summary>
    /// Stopped is 0 and so is the default.
    /// </summary>
    Stopped,
    Moving,
    Attacking,
    Flying
}
[System.Serializable]
public enum GoalStates {
    None,
    Animating,
    Done
}
[System.Serializable]
public enum HUDStates {
    None,
    Enter,
    Exit,
    Done
}
[System.Serializable]
public enum M1States {
    None,
    /// <summary>
    /// Screens take four members each, in the order Init, Enter, Ready, Exit, so MainInit is 1,
    /// OptionsInit is 5 and Levels3Exit is 28. Inserting a member renumbers everything after it.
    /// </summary>
    MainInit,
    MainEnter,
    MainReady,
    MainExit,
    OptionsInit,
    OptionsEnter,
    OptionsReady,
    OptionsExit,
    ScoresInit,
    ScoresEnter,
    ScoresReady,
    ScoresExit,
    AboutInit,
    AboutEnter,
    AboutReady,
    AboutExit,
    Levels1Init,
    Levels1Enter,
    Levels1Ready,
    Levels1Exit,
    Levels2Init,
    Levels2Enter,
    Levels2Ready,
    Levels2Exit,
    Levels3Init,
    Levels3Enter,
    Levels3Ready,
    Levels3Exit,
    GameLoad,
    Quit
}
[System.Serializable]
public enum M2States {
    /// <summary>
    /// GameLoad is 0 here but 29 in M1States. A cast through int between the two types does not
    /// keep the name.
    /// </summary>
    GameLoad,
    GamePlay,
    PauseInit,
    PauseEnter,
    Pause,
    PauseExit,
    GameExitInit,
    GameExitInit2,
    GameExitInit3,
    GameExit,
    GameExit2,
    LevelEndEnter,
    LevelEnd,
    LevelEndExit,
    OptionsInit,
    OptionsEnter,
    OptionsReady,
    OptionsExit,
    FailedInit,
    FailedEnter,
    Failed,
    FailedExit,
    CompletedInit,
    CompletedEnter,
    Completed,
    CompletedExit,
    Elevate1,
    Elevate2,
    Repeat,
    NextLevel
}
[System.Serializable]
public enum MenuOptionStates {
    None,
    Enter,
    Exit,
    Done
}
[System.Serializable]
public enum MenuStates {
    None,
    Enter,
    Exit,
    Done
}
[System.Serializable]
public enum MobileControls {
    /// <summary>
    /// Touchpad is 0, the default choice.
    /// </summary>
    Touchpad,
    KeysR,
    KeysL,
    Accelerometer
}
[System.Serializable]
public enum MusicStates {
    None,
    WaitGoal,
    WaitDanger
}
[System.Serializable]
public enum RVKeysStates {
    None,
    Active,
    Abandoned
}
[System.Serializable]
public enum TTStates {
    None,
    Printing,
    Exit,
    Done
}
[System.Serializable]
public enum TimerStates {
    None,
    Enter,
    Exit,
    Done
}
