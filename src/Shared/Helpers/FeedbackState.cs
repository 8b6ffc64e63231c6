/*
 * Names the feedback stages: inactive, five review rounds, then feedback.
 */
namespace Shared.Helpers
{
    public enum FeedbackState
    {
        Inactive,
        FirstReview,
        SecondReview,
        ThirdReview,
        FourthReview,
        FIFTHReview,
        Feedback
    }
}
