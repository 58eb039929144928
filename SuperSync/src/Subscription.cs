/*
 * Decides at startup which form the application opens next, from an encrypted subscription file in
 * the user's local app-data folder and a SQL Server database. CheckSubscriptionLocal reads the
 * file into the shared static SubscriptionInfo, checks expiry and, when needed, checks the dates
 * against the server through ValidateLocalSubscription. Without a file, it asks the database
 * through CheckSubscriptionOnline, which also sets the static Subscriptions mode.
 * LoginRegisterMember and GetSubscriptionOnline rewrite the file through UpdateSubscriptionFile,
 * and the device, token and error helpers depend on SubscriptionInfo already holding a MemberID
 * and Device.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Management;
using System.Security.Cryptography;
namespace SuperSync
{
    /// <summary>
    /// Instance methods share the NextForm field, so a recursive call on the same object updates
    /// the form that the outer call returns.
    /// </summary>
    class Subscription
    {
		/// <summary>
		/// this particular obect of the class contains details of the subscription that is active/most recent.
		/// </summary>
		public static SubscriptionDetails SubscriptionInfo;
		/// <summary>
		/// The order of these properties, as reflection returns them, is the line order of the
		/// subscription file, with one encrypted line per property. Adding, removing or reordering
		/// a property changes that format for both the reader and the writer.
		/// </summary>
		public class SubscriptionDetails
		{
			public string SubscriptionID { get; set; }
			public string MemberID { get; set; }
			public string StartDate { get; set; }
			public string EndDate { get; set; }
			public string Device { get; set; }
			public string ValidationDate { get; set; }
		}
		/// <summary>
		/// This stays as a SyncForm when the local file is valid and not expired, because that path
		/// never reassigns it.
		/// </summary>
		Form NextForm = new SyncForm();
		public static bool ExistingDevice = false;
		public static string Subscriptions = "Single";
		/// <summary>
		/// This keeps its last value between calls, so GetSubscriptionOnline returns the previous
		/// message, or null, when the server returns no rows.
		/// </summary>
		string strSubscriptionMessage;
		/// <summary>
		/// Checks for existing subscription, if found, active, is valid and finds the latest subscription for this device.
		/// </summary>
		public Form CheckSubscriptionLocal(SplashForm SourceForm)
        {
			// With a file present, nothing is read from the database unless the file is due for
			// revalidation.
			if (File.Exists(Application.LocalUserAppDataPath + AppInfo.SubscriptionFile))
			{
				SubscriptionDetails subscriptionData = new SubscriptionDetails();
				// Each ReadLine supplies the value for the next property, so a missing or corrupt
				// line ends up in the catch block below.
				StreamReader strReaderSubscription = new StreamReader(Application.LocalUserAppDataPath + AppInfo.SubscriptionFile);
				try
				{
					PropertyInfo[] properties = typeof(SubscriptionDetails).GetProperties();

					foreach (PropertyInfo prop in properties)
					{
						// Every property, Device and ValidationDate included, is stored encrypted
						// with the shared key.
						prop.SetValue(subscriptionData, Security.Decrypt(strReaderSubscription.ReadLine(), Security.EncryptionKey));
					}
					strReaderSubscription.Close();
					SubscriptionInfo = subscriptionData;

					// The whole number of days left is rounded, so 2.6 days shows as 3. A result
					// below zero counts as expired and opens SubscriptionForm.
					double intTotalDays = Math.Round(DateTime.Parse(subscriptionData.EndDate).Subtract(DateTime.Now).TotalDays);

					if (intTotalDays < 0)
					{
						SourceForm.WriteActionText("SuperSync subscription has expired.");
						Subscription.Wait(3);
						SubscriptionForm.SoloForm = true;
						NextForm = new SubscriptionForm();
					}
					else
					{
						if (ValidateLocalSubscription(SourceForm, subscriptionData))
						{
							SourceForm.WriteActionText("SuperSync is subscribed till " + DateTime.Parse(subscriptionData.EndDate).ToLongDateString() + " | " + intTotalDays + " day(s)");
							Subscription.Wait(5);
						}
						else
						{
							// A failed validation deletes the file and runs the check again. With
							// no file, the second pass takes the online branch.
							strReaderSubscription.Close();
							strReaderSubscription = null;
							subscriptionData = null;
							File.Delete(Application.LocalUserAppDataPath + AppInfo.SubscriptionFile);
							CheckSubscriptionLocal(SourceForm);
						}
					}
				}
				catch
				{
					// Any failure while reading, decrypting or parsing is handled like a failed
					// validation. The file is deleted and the check starts again.
					strReaderSubscription.Close();
					strReaderSubscription = null;
					subscriptionData = null;
					File.Delete(Application.LocalUserAppDataPath + AppInfo.SubscriptionFile);
					CheckSubscriptionLocal(SourceForm);
				}
			}
			else
			{
				if (CheckForInternetConnection())
				{
					// CheckSubscriptionOnline runs before the right operand is read, so the
					// Subscriptions value compared here is the one it just set. Either an existing
					// row for the device or the "Multiple" mode leads to the login form.
					if (CheckSubscriptionOnline().Rows.Count > 0 || Subscriptions == "Multiple")
					{
						NextForm = new SubscribeForm();
						ExistingDevice = true;
						SourceForm.WriteActionText("Device subscription found. Launching user login.");
						Subscription.Wait(2);
					}
					else
					{
						// An unknown device in single mode is treated as a first install and goes
						// to the agreement screen.
						NextForm = new AgreementForm();
						SourceForm.WriteActionText("Preparing SuperSync for first time use...");
						Subscription.Wait(2);
					}
				}
				else
				{
					SourceForm.WriteActionText("Internet connection is required to subscribe SuperSync.");
					string strMessage = "Please connect to the internet." + Environment.NewLine + "Internet connection is required to subscribe SuperSync.";
					var result = MessageBox.Show(strMessage, "Connect to Internet", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					if (result == DialogResult.Retry)
					{
						// Retry runs the whole check again. Cancel returns null, which tells the
						// caller there is no next form.
						NextForm = CheckSubscriptionLocal(SourceForm);
					}
					else
					{
						NextForm = null;
					}
				}
			}
			return NextForm;
        }
		/// <summary>
		/// The method returns true without checking the server when the file is recent or there is
		/// no connection. The server is consulted only when the revalidation rule below triggers.
		/// </summary>
		private bool ValidateLocalSubscription(SplashForm SourceForm, SubscriptionDetails SubscriptionData)
		{
			DateTime dateValiDate = DateTime.Parse(SubscriptionData.ValidationDate);
			DateTime dateLastModifiedDate = File.GetLastWriteTime(Application.LocalUserAppDataPath + AppInfo.SubscriptionFile);
			// Both values are measured from the file's last write time. The first is the file's
			// age and the second is how far the stored ValidationDate lies past that write.
			double intLastModified = (DateTime.Now - dateLastModifiedDate).TotalDays;
			double intValidTill = (dateValiDate - dateLastModifiedDate).TotalDays;

			// For example, a file written 10 days ago gives 10 > 7 and forces a server check. A
			// file written 2 days ago, whose ValidationDate is the same day, passes unchecked.
			if (intLastModified > 7 || intValidTill > 1)
			{
				if (CheckForInternetConnection())
				{
					SourceForm.WriteActionText("Validating License...");

					// The stored device must equal the current device value before the database is
					// queried at all.
					if (SubscriptionData.Device == DeviceInfo.Value())
					{
						SqlConnection sqlConnection = new SqlConnection(AppInfo.MainConnection);
						// The start and end dates come back as one string joined with '|'. It is
						// split below, and each part is parsed with the current culture.
						SqlCommand sqlCommand = new SqlCommand("Select CONVERT(Varchar(50),StartDate) + '|' + CONVERT(Varchar(50),EndDate) as Dates from SuperSyncSubscription where SubscriptionID = @SubscriptionID and MemberID = @MemberID", sqlConnection);
						sqlCommand.CommandType = CommandType.Text;
						sqlCommand.Parameters.AddWithValue("@SubscriptionID", SubscriptionData.SubscriptionID);
						sqlCommand.Parameters.AddWithValue("@MemberID", SubscriptionData.MemberID);

						sqlConnection.Open();
						string strResult = (string)sqlCommand.ExecuteScalar();
						sqlConnection.Close();

						if (!String.IsNullOrEmpty(strResult))
						{
							string[] strDates = strResult.Split('|');
							DateTime dateStartDateSource = DateTime.Parse(strDates[0]);
							DateTime dateEndDateSource = DateTime.Parse(strDates[1]);

							DateTime dateStartDateLocal = DateTime.Parse(SubscriptionData.StartDate);
							DateTime dateEndDateLocal = DateTime.Parse(SubscriptionData.EndDate);

							// Each difference is the local date minus the server date. The file
							// may not be one day or more ahead of the server on either date.
							double intDaysSinceStart = (dateStartDateLocal - dateStartDateSource).TotalDays;
							double intDaysRemaining = (dateEndDateLocal - dateEndDateSource).TotalDays;

							// For example, a local end date 3 days after the server's gives 3 ≥ 1,
							// so the license is invalid. A local end date earlier than the
							// server's passes.
							if (intDaysSinceStart < 1)
							{
								if (intDaysRemaining < 1)
								{
									// A successful check stamps today as the ValidationDate and
									// rewrites the file. That also resets the last write time used
									// for the 7-day rule.
									SubscriptionData.ValidationDate = DateTime.Now.ToLongDateString();
									UpdateSubscriptionFile(SubscriptionData);
									return true;
								}
								else
								{
									SourceForm.WriteActionText("Invalid License");
									return false;
								}
							}
							else
							{
								SourceForm.WriteActionText("Invalid License");
								return false;
							}
						}
						else
						{
							SourceForm.WriteActionText("Invalid License");
							return false;
						}
					}
					else
					{
						SourceForm.WriteActionText("Invalid License");
						return false;
					}
				}
				else
				{
					// Without a connection, a due revalidation is skipped and the local file is
					// accepted.
					return true;
				}
			}
			else
			{
				return true;
			}
		}
		/// <summary>
		/// Check online database for subscription related to the device in use.
		/// </summary>
		public DataTable CheckSubscriptionOnline()
		{
			// A stored device value is used first. Otherwise the current device value is taken and
			// saved into SubscriptionInfo, creating it if it is still null.
			string strDevice;
			if (SubscriptionInfo != null && !String.IsNullOrEmpty(SubscriptionInfo.Device))
			{
				strDevice = SubscriptionInfo.Device;
			}
			else
			{
				strDevice = DeviceInfo.Value();

				if (SubscriptionInfo == null)
				{
					SubscriptionInfo = new SubscriptionDetails();
				}

				SubscriptionInfo.Device = strDevice;
			}
			SqlConnection sqlConnection = new SqlConnection(AppInfo.MainConnection);
			SqlCommand sqlCommand = new SqlCommand("GetSuperSyncSubscription", sqlConnection);
			sqlCommand.CommandType = CommandType.StoredProcedure;

			// Without a known MemberID, the procedure receives NULL, so the lookup depends on the
			// encrypted device alone.
			if (SubscriptionInfo != null && !String.IsNullOrEmpty(SubscriptionInfo.MemberID))
			{
				sqlCommand.Parameters.AddWithValue("@MemberID", SubscriptionInfo.MemberID);
			}
			else
			{
				sqlCommand.Parameters.AddWithValue("@MemberID", DBNull.Value);
			}
			sqlCommand.Parameters.AddWithValue("@Device", Security.Encrypt(strDevice, Security.EncryptionKey));
			// The output parameter is only readable after Fill has run the procedure, which is why
			// Subscriptions is set afterwards.
			sqlCommand.Parameters.Add("@Subscriptions", SqlDbType.VarChar, 10).Direction = ParameterDirection.Output;

			SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand);
			DataTable dataTableSource = new DataTable();
			sqlDataAdapter.Fill(dataTableSource);

			Subscriptions = sqlCommand.Parameters["@Subscriptions"].Value.ToString();

			return dataTableSource;
		}
		/// <summary>
		/// Update the subscription file in device to latest one.
		/// </summary>
		public void UpdateSubscriptionFile(SubscriptionDetails SubscriptiionData)
        {
			// The file is overwritten, not appended, and its lines use the same property order
			// that CheckSubscriptionLocal reads back. A null property value makes ToString throw.
			PropertyInfo[] properties = typeof(SubscriptionDetails).GetProperties();
			StreamWriter streamWriter = new StreamWriter(Application.LocalUserAppDataPath + AppInfo.SubscriptionFile);
			foreach (PropertyInfo prop in properties)
			{
                streamWriter.WriteLine(Security.Encrypt(prop.GetValue(SubscriptiionData).ToString(), Security.EncryptionKey));
			}
			streamWriter.Close();
		}
		public DateTime LoginRegisterMember(string EmailAddress)
		{
			// This relies on SubscriptionInfo.Device being set already, as CheckSubscriptionOnline
			// does.
			string strDevice = SubscriptionInfo.Device;

			SqlConnection sqlConnection = new SqlConnection(AppInfo.MainConnection);
			SqlCommand sqlCommand = new SqlCommand("LoginRegisterSuperSyncMember", sqlConnection);
			sqlCommand.CommandType = CommandType.StoredProcedure;
			sqlCommand.Parameters.AddWithValue("@EmailAddress", Security.Encrypt(EmailAddress, Security.EncryptionKey));
			sqlCommand.Parameters.AddWithValue("@Device", Security.Encrypt(strDevice, Security.EncryptionKey));
			sqlCommand.Parameters.AddWithValue("@DeviceName", Dns.GetHostName());
			sqlCommand.Parameters.AddWithValue("@DeviceOS", Environment.OSVersion.VersionString);
			// Both outputs are filled by the procedure and read after Fill.
			sqlCommand.Parameters.Add("@MachineCount", SqlDbType.Int).Direction = ParameterDirection.Output;
			sqlCommand.Parameters.Add("@ReferrerEmail", SqlDbType.VarChar, 500).Direction = ParameterDirection.Output;

			SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand);
			DataTable dataTableSource = new DataTable();
			sqlDataAdapter.Fill(dataTableSource);

			// The count is parsed as a 16-bit integer from the output parameter's string form.
			short iMachineCount = Int16.Parse(sqlCommand.Parameters["@MachineCount"].Value.ToString());
			SubscribeForm.MachineCount = iMachineCount;
			string strReferrer = string.Empty;
			if (sqlCommand.Parameters["@ReferrerEmail"].Value != DBNull.Value)
			{
				strReferrer = sqlCommand.Parameters["@ReferrerEmail"].Value.ToString();
			}

			// A count of 10 triggers the device-limit message. MachineCount is then set to 11, and
			// the method returns the current time, not a subscription end date.
			if (iMachineCount == 10)
			{
				MessageBox.Show("Maximum Device Limit Exceeded." + Environment.NewLine + "Please de-register one of the devices to use this device.", "SuperSync", MessageBoxButtons.OK, MessageBoxIcon.Information);
				SubscribeForm.MachineCount += 1;
				return DateTime.Now;
			}
			else
			{
				SubscriptionDetails objSubscription = new SubscriptionDetails();

				// The first result row must have a column for every property except Device, which
				// keeps the local device value.
				foreach (PropertyInfo prop in typeof(SubscriptionDetails).GetProperties())
				{
					if (prop.Name == "Device")
					{
						prop.SetValue(objSubscription, strDevice);
					}
					else
					{
						prop.SetValue(objSubscription, dataTableSource.Rows[0][prop.Name].ToString());
					}
				}
				SubscriptionInfo = objSubscription;
				// The new details become the shared SubscriptionInfo and the file contents at the
				// same time.
				UpdateSubscriptionFile(objSubscription);

				// MachineCount reports the count after this device is added. For example, 3
				// returned becomes 4.
				iMachineCount += 1;
				SubscribeForm.MachineCount = iMachineCount;

				if (!String.IsNullOrEmpty(strReferrer))
				{
					// The referrer address comes back encrypted and is decrypted before the email
					// is sent.
					Emails.ReferralSubscriptionEmail(Security.Decrypt(strReferrer, Security.EncryptionKey), "30 days", EmailAddress);
				}

				return DateTime.Parse(objSubscription.EndDate);
			}
		}
		/// <summary>
		/// Returns a string message of the subscription details of current device.
		/// </summary>
		/// <returns>string</returns>
		public static string GetSubscriptionLocal()
        {
			// This needs SubscriptionInfo loaded with an EndDate, and it uses the same rounding
			// rule as the startup check.
			double intTotalDays = Math.Round(DateTime.Parse(SubscriptionInfo.EndDate).Subtract(DateTime.Now).TotalDays);
			if (intTotalDays < 0)
			{
				return "Your SuperSync subscription has expired.";
			}
			else
			{
				return "SuperSync is subscribed till " + DateTime.Parse(SubscriptionInfo.EndDate).ToLongDateString() + " | " + intTotalDays + " day(s)";
			}
		}
		/// <summary>
		/// Returns a string message of the subscription details of current device based on latest online record.
		/// </summary>
		/// <returns>string</returns>
		public string GetSubscriptionOnline()
		{
			if (CheckForInternetConnection())
			{
				DataTable dataTableSource = CheckSubscriptionOnline();
				// When no row comes back, the message field is left as it was.
				if (dataTableSource.Rows.Count > 0)
				{
					// The loop compares every property except Device between the shared details
					// and the first row, and stops at the first mismatch.
					bool blnContinue = true;

					PropertyInfo[] properties = typeof(SubscriptionDetails).GetProperties();
					foreach (PropertyInfo prop in properties)
					{
						if (prop.Name != "Device")
						{
							// A null local value makes ToString throw here, so SubscriptionInfo
							// needs every compared property filled.
							string strValueLocal = prop.GetValue(SubscriptionInfo).ToString();
							string strValueOnline = dataTableSource.Rows[0][prop.Name].ToString();
							if (strValueLocal != strValueOnline)
							{
								blnContinue = false;
								break;
							}
						}
					}

					// On any difference, all non-Device values are copied from the server, and the
					// file is rewritten once.
					if (!blnContinue)
					{
						foreach (PropertyInfo prop in properties)
						{
							if (prop.Name != "Device")
							{
								prop.SetValue(SubscriptionInfo, dataTableSource.Rows[0][prop.Name].ToString());
							}
						}
						// Device is filled only when it is empty, so a stored device value is
						// never replaced from the server.
						if (String.IsNullOrEmpty(SubscriptionInfo.Device))
						{
							SubscriptionInfo.Device = DeviceInfo.Value();
						}
						UpdateSubscriptionFile(SubscriptionInfo);
					}

					double intTotalDays = Math.Round(DateTime.Parse(Subscription.SubscriptionInfo.EndDate).Subtract(DateTime.Now).TotalDays);

					if (intTotalDays < 0)
					{
						strSubscriptionMessage = "Your SuperSync subscription has expired.";
					}
					else
					{
						strSubscriptionMessage = "SuperSync is subscribed till " + DateTime.Parse(SubscriptionInfo.EndDate).ToLongDateString() + " | " + intTotalDays + " day(s)";
					}
				}
			}
			else
			{
				string strMessage = "Please connect to the internet." + Environment.NewLine + "Internet connection is required to update subscription.";
				var result = MessageBox.Show(strMessage, "Connect to Internet", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				if (result == DialogResult.Retry)
				{
					// Retry calls this method again and keeps its message. Cancel returns the
					// field unchanged.
					strSubscriptionMessage = GetSubscriptionOnline();
				}
			}
			return strSubscriptionMessage;
		}
		/// <summary>
		/// Returns IPAddress of the machine
		/// </summary>
		/// <returns>string</returns>
		public static string GetLocalIPAddress()
		{
			// The result is the first IPv4 address in the host's address list, and IPv6 entries
			// are skipped.
			foreach (IPAddress ip in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
			{
				if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
				{
					return ip.ToString();
				}
			}
			// When the host has no IPv4 address, this throws instead of returning an empty value.
			throw new Exception("No network adapters with an IPv4 address in the system!");
		}
		/// <summary>
		/// Uses google clients to check for internet connection.
		/// </summary>
		public static bool CheckForInternetConnection()
		{
			try
			{
				WebClient webClient = new WebClient();
				// Any exception while opening the stream, such as a DNS failure, timeout or HTTP
				// error, is read as "no connection". Only a successful open counts as online.
				webClient.Headers.Add("User-Agent: Other");
				using (var webStream = webClient.OpenRead("http://clients3.google.com/generate_204"))
				{
					return true;
				}
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// Enter email address to check if valid email format.
		/// </summary>
		public static bool IsValidEmail(string EmailAddress)
		{
			Regex regexEmail = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,10})+)$");

			Match regexMatch = regexEmail.Match(EmailAddress);
			if (regexMatch.Success)
				return true;
			else
				return false;
		}
		/// <summary>
		/// Make application wait for some time while doing some small thing.
		/// </summary>
		public static void Wait(short Seconds)
		{
			// DoEvents is pumped in a busy loop, so the splash form keeps repainting while the
			// caller waits. The loop runs at least once, even with zero seconds.
			DateTime dtNow;
			dtNow = DateTime.Now;
			do
			{
				Application.DoEvents();
			} while (dtNow.AddSeconds(Seconds) > DateTime.Now);
		}
        #region Device Management
        /// <summary>
        /// This needs SubscriptionInfo with MemberID and Device already loaded.
        /// </summary>
        public static void DeregisterDevice()
        {
			if (!CheckForInternetConnection())
			{
				// The prompt repeats until the connection comes back or the user cancels. The
				// check below then decides whether to go on.
				while (MessageBox.Show("Please connect to internet!", "Internet Connection Required", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
				{
					if (CheckForInternetConnection())
					{
						break;
					}
				}
			}
			if(CheckForInternetConnection())
            {
				if (MessageBox.Show("Are you sure you want to deregister this device?", "Confirm Deregister Device", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					using SqlConnection sqlConnection = new SqlConnection(AppInfo.MainConnection);
					SqlCommand sqlCommand = new SqlCommand("DeregisterDevice", sqlConnection);
					sqlCommand.CommandType = CommandType.StoredProcedure;
					sqlCommand.Parameters.AddWithValue("@MemberID", SubscriptionInfo.MemberID);
					sqlCommand.Parameters.AddWithValue("@Device", Security.Encrypt(SubscriptionInfo.Device, Security.EncryptionKey));
					// The procedure reports through @Result. Only the value 1 leads to local
					// cleanup, and any other value shows the only-device message.
					sqlCommand.Parameters.Add("@Result", SqlDbType.TinyInt).Direction = ParameterDirection.Output;

					sqlConnection.Open();
					sqlCommand.ExecuteNonQuery();
					sqlConnection.Close();

					if (Convert.ToInt16(sqlCommand.Parameters["@Result"].Value) == 1)
					{
						string strLocalSubscriptionFile = Application.LocalUserAppDataPath + AppInfo.SubscriptionFile;
						if (File.Exists(strLocalSubscriptionFile))
						{
							FileAttributes attributes = File.GetAttributes(strLocalSubscriptionFile);

							// The read-only flag is cleared first, because File.Delete throws on a
							// read-only file.
							if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
							{
								attributes = attributes & ~FileAttributes.ReadOnly;
								File.SetAttributes(strLocalSubscriptionFile, attributes);
							}

							File.Delete(strLocalSubscriptionFile);
						}

						string strLocalConfigFile = Application.LocalUserAppDataPath + AppInfo.ConfigFile;
						if (File.Exists(strLocalConfigFile))
						{
							FileAttributes attributes = File.GetAttributes(strLocalConfigFile);

							if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
							{
								attributes = attributes & ~FileAttributes.ReadOnly;
								File.SetAttributes(strLocalConfigFile, attributes);
							}

							File.Delete(strLocalConfigFile);
						}

						// Success is judged by whether the subscription file is gone. On success
						// the application exits, so the next start goes through the online branch.
						if (!File.Exists(strLocalSubscriptionFile))
						{
							MessageBox.Show("Device deregistered successfully.", "Deregistration Successful", MessageBoxButtons.OK, MessageBoxIcon.Information);
							Application.Exit();
						}

                        else
						{
							MessageBox.Show("Deregistering this device was unsuccessful. Please restart SuperSync and retry.", "Deregistration Unsuccessful", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}

					else
					{
						MessageBox.Show("This device cannot be deregistered as this is the only device registered under current subscription.\nYou can unregister a device when you are using multiple devices under one subscription.", "Cannot deregister this device.", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
        }
		#endregion
		#region Unique Token Generator
		/// <summary>
		/// This needs SubscriptionInfo.MemberID set, and it uses the same connection-retry prompt
		/// as DeregisterDevice.
		/// </summary>
		public static void GenerateToken(string strPage)
        {
			if (!CheckForInternetConnection())
			{
				while (MessageBox.Show("Please connect to internet!", "Internet Connection Required", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
				{
					if (CheckForInternetConnection())
					{
						break;
					}
				}
			}
			if (CheckForInternetConnection())
			{
				// Four bytes from the cryptographic generator make one 32-bit token number.
				byte[] tokenBytes = new byte[4];
				using (RandomNumberGenerator randomGenerator = RandomNumberGenerator.Create())
				{
					randomGenerator.GetBytes(tokenBytes);
				}
				// The mask clears the sign bit, so the text is never negative. For example, bytes
				// read as -5 become 2147483643.
				string strTokenID = (BitConverter.ToInt32(tokenBytes, 0) & int.MaxValue).ToString();
				// The member, token number and page are joined with '|' and encrypted into one
				// query-string value.
				string strToken = Security.Encrypt(SubscriptionInfo.MemberID + "|" + strTokenID + "|" + strPage, Security.EncryptionKey);

				using SqlConnection sqlConnection = new SqlConnection(AppInfo.MainConnection);
				// The plain token number is stored with the server's current time, so the web side
				// can match it to the encrypted value.
				SqlCommand sqlCommand = new SqlCommand("Insert into Token values (@MemberID, @TokenID, GETDATE())", sqlConnection);
				sqlCommand.CommandType = CommandType.Text;
				sqlCommand.Parameters.AddWithValue("@MemberID", SubscriptionInfo.MemberID);
				sqlCommand.Parameters.AddWithValue("@TokenID", strTokenID);

				sqlConnection.Open();
				sqlCommand.ExecuteScalar();
				sqlConnection.Close();

				// The login page opens through the shell's default handler, with the encrypted
				// token appended.
				Process.Start(AppInfo.Domain + "/SuperSync/Login?Token=" + strToken);
			}
		}
		#endregion
		#region Error Logging
		/// <summary>
		/// Each call opens its own connection. A database failure here throws to the caller and is
		/// not logged.
		/// </summary>
		public static void ErrorLog(string ErrorMessage, string ErrorPage, string ErrorComponent)
		{
            using SqlConnection sqlConnection = new SqlConnection(AppInfo.MainConnection);
            SqlCommand sqlCommand = new SqlCommand("LogError", sqlConnection);

            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("ErrorMessage", ErrorMessage);
            sqlCommand.Parameters.AddWithValue("@Page", ErrorPage);
            sqlCommand.Parameters.AddWithValue("Component", ErrorComponent);

            sqlConnection.Open();
            sqlCommand.ExecuteNonQuery();
            sqlConnection.Close();
        }
        #endregion
    }
}
