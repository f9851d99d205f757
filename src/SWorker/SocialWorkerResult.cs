/*
 * Declares the three outcomes a social-sharing call can report.
 */
namespace SWorker
{
    public enum SocialWorkerResult
    {
        Success,
        NotAvailable,
        Error
    }
}
