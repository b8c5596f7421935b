namespace Selrolor.WelnoNex.Tutorial
{
    // Steps in the order the flow controller walks them; None is the idle state.
    public enum RGTutorial_StepId
    {
        None = 0,
        WaitingForGameplayState,
        WaitingForInGameUIToAppear,
        WelcomeMessage_Info,
        HoldYourPhone_Info,
        MoveTowardsTheBall_Task,
        ReturnTheBallXTimes_Task,
        FirstPartFinished_Info,
        SecondPartWelcome_Info,
        MoveArrow_Task,
        BeforeAimingReturn_Delay,
        AimReturnHit_Task,
        SecondPartFinished_Info,
        FourthPartWelcome_Info,
        HowToShort_Info,
        PerformDrops_Task,
        AfterDrops_Info,
        HowToLob_Info,
        PerformLobs_Task,
        AfterLobs_Info,
    }
}
