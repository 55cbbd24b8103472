/*
 * Sends a visitor's contact message by email on a separate thread, and records a user by Facebook
 * ID. Send_Mail fills an EmailInfo, starts MailThread with it and waits for that thread to end.
 * The thread reports success only by setting Sent on the shared EmailInfo. saveUserInfoBL asks
 * UserDA whether the user exists, then updates or creates the record.
 */
using System;
using System.Net.Mail;
using System.Threading;
using System.Net;
using System.Net.Mime;
using System.Web.UI;

using BusMapProject.BUS.DataAccess;

namespace BusMapProject.BUS.BusinessLogic
{
    public class UserInfoBL
    {
        #region Support Contact
        static private string fromAddress = "contact.sender@mailer.example";
        static private string subject = "Liên hệ";
        /// <summary>
        /// Read once, when the class is first used, from the smtp element under
        /// system.net/mailSettings in the application's configuration.
        /// </summary>
        static private string fromPassword = ((System.Net.Configuration.SmtpSection)System.Configuration.ConfigurationManager.GetSection("system.net/mailSettings/smtp")).Network.Password;
        
        public static bool Send_Mail(string strSendFrom, string strSendTo, string strName, string strComment)
        {
            //create the mail sending thread
            Thread SendMail = new Thread(new ParameterizedThreadStart(MailThread));

            //prepare the data to send.
            EmailInfo sendInfo = new EmailInfo();
            sendInfo.Comment = strComment;
            sendInfo.fromAddress = fromAddress;
            sendInfo.fromPassword = fromPassword;
            sendInfo.Subject = subject;
            sendInfo.sendTo = fromAddress; // a visitor writes to the site's own contact address, never to one of their choosing
            sendInfo.sendFrom = strSendFrom;
            sendInfo.Name = strName;
            //start the new thread, and answer whether the message was sent.
            SendMail.Start(sendInfo);
            // Join makes the call synchronous. Without it, Sent would be read before the worker
            // had set it, and the method would return false.
            SendMail.Join();
            // Stays false unless host.Send returned without throwing.
            return sendInfo.Sent;
        }
        //thread function.
        static void MailThread(Object obj)
        {
            //obj contain the information for sending email, receiver, body message, subject...
            EmailInfo Info = (EmailInfo)obj;

            //get target email.
            string receive = Info.sendTo;
            string emailMsg = "From: " + Info.Name + "\n";
            emailMsg += "Email: " + Info.sendFrom + "\n";
            emailMsg += "Question: " + "\n";
            emailMsg += Info.Comment + "\n";

            //send EMAIL
            SmtpClient host = new SmtpClient();
            //setting....
            host.EnableSsl = true;
            host.DeliveryMethod = SmtpDeliveryMethod.Network;
            host.Credentials = new NetworkCredential(Info.fromAddress, Info.fromPassword);
            // 20000 ms, so a send that hangs fails after 20 seconds.
            host.Timeout = 20000;

            //send it.
            try
            {
                // Both sender and receiver are the configured fromAddress, and the static subject
                // is used.
                host.Send(fromAddress, receive, subject, emailMsg);
                // Any exception from Send skips this line and is swallowed below, so failure shows
                // only as Sent == false.
                Info.Sent = true;
            }
            catch
            {

            }
        }
        #endregion
        public static void saveUserInfoBL(string strFacebookID)
        {
            string strMessageLog = "";
            // A true result means the user exists, and only the last-visit time is refreshed.
            if (UserDA.checkUserInfoDA(ref strMessageLog, strFacebookID) == true)
            {
                UserDA.updateUserInfoDA(strFacebookID,DateTime.Now);
            }
            else
                if (strMessageLog == "")
                {
                    // A new record is created only when the check found no user and reported no
                    // error. If strMessageLog holds an error, nothing is written.
                    UserDA.createUserInfoDA(strFacebookID, DateTime.Now);
                }
        }
    }
    /// <summary>
    /// Carries all send data from Send_Mail to the worker thread. The worker writes Sent, and the
    /// caller reads it after Join.
    /// </summary>
    public class EmailInfo
    {
        public string fromAddress { get; set; }
        public string sendFrom { get; set; }
        public string fromPassword { get; set; }
        public string Subject { get; set; }
        public string Comment { get; set; }
        public string sendTo { get; set; }
        public string Name { get; set; }
        public bool Sent { get; set; }
    }
}
