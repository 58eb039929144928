using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace SuperSync
{
    public static class Referral
    {
        /// <summary>
        /// Records the referred addresses for the current member in the vendor's database, which
        /// answers a row per address with its Status: Referred, Already Referred or Self. Each
        /// newly referred address gets the referral email. Returns null when every address was
        /// referred already, else a heading, a line per address and a closing line.
        /// </summary>
        public static string[] UpdateReferral(string EncryptedEmails)
        {
            SqlConnection sqlConnection = new SqlConnection(AppInfo.MainConnection);
            SqlCommand sqlCommand = new SqlCommand("UpdateSuperSyncReferral", sqlConnection);
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@MemberID", Subscription.SubscriptionInfo.MemberID);
            sqlCommand.Parameters.AddWithValue("@ReferralEmails", EncryptedEmails);

            DataTable dataTableResult = new DataTable();
            new SqlDataAdapter(sqlCommand).Fill(dataTableResult);

            if (dataTableResult.Select("Status <> 'Already Referred'").Length == 0)
            {
                return null;
            }

            List<string> ReferralLines = new List<string> { "Referral Result" };
            foreach (DataRow row in dataTableResult.Rows)
            {
                string strEmail = Security.Decrypt(row["Email"].ToString(), Security.EncryptionKey);
                string strStatus = row["Status"].ToString();
                if (strStatus == "Referred")
                {
                    Emails.OnlineMailer("ReferralEmail", strEmail, "SuperSync Referral", Subscription.SubscriptionInfo.MemberID);
                }
                ReferralLines.Add(strEmail + " - " + strStatus);
            }
            ReferralLines.Add("Your subscription will be extended as your referred persons subscribe SuperSync.");
            return ReferralLines.ToArray();
        }
    }
}
