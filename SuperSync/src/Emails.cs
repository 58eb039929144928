using System.Collections.Specialized;
using System.Net;

namespace SuperSync
{
    /// <summary>
    /// Sends mail through the vendor's mailer at AppInfo.Domain; a failure throws.
    /// </summary>
    public static class Emails
    {
        public static void OnlineMailer(string Template, string ToAddress, string Subject, string Body)
        {
            using (WebClient webClient = new WebClient())
            {
                webClient.UploadValues(AppInfo.Domain + "/SuperSync/Mailer", new NameValueCollection
                {
                    { "Template", Template },
                    { "To", ToAddress },
                    { "Subject", Subject },
                    { "Body", Body }
                });
            }
        }

        public static void SubscriptionEmail(string EmailAddress, string Period)
        {
            OnlineMailer("SubscriptionEmail", EmailAddress, "SuperSync Subscription", Period);
        }

        public static void ReferralSubscriptionEmail(string ReferrerAddress, string Period, string NewMemberAddress)
        {
            OnlineMailer("ReferralSubscriptionEmail", ReferrerAddress, "SuperSync Referral Subscription", Period + "|" + NewMemberAddress);
        }
    }
}
