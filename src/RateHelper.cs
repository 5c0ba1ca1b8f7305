using System;

/// <summary>
/// When to ask for a rating or the questionnaire, and their tracking.
/// </summary>
public static class RateHelper
{
    public static bool RequireShowQuestionnaire(int packCount)
    {
        throw new NotImplementedException();
    }

    public static bool RequireShowRate(int packCount)
    {
        throw new NotImplementedException();
    }

    public static void HandleQuestionnaireBegin()
    {
        throw new NotImplementedException();
    }

    public static void HandleQuestionnaireCmpl()
    {
        throw new NotImplementedException();
    }

    public static void TrackQuestionCmpl(int question, int answer)
    {
        throw new NotImplementedException();
    }

    public static void TrackQuestionnaireCmpl(string button, int count, int complete)
    {
        throw new NotImplementedException();
    }

    public static void HandleRateBtnClicked(string button)
    {
        throw new NotImplementedException();
    }

    public static void HandleEmailBtnClickedWithRate()
    {
        throw new NotImplementedException();
    }
}
