// Stand-in for the survey service, which cannot be had here: it does nothing.
namespace QuabeNia.Survey.BusinessLogic
{
    public static class SurveyHelper
    {
        public static void InitializeSurvey() { }
    }
}
