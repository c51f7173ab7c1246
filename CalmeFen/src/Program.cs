using System;
using System.Net.Mail;
using System.Windows.Forms;

namespace CalmeFen
{
    /// <summary>
    /// Hosts the entry point; an exception that escapes the message loop ends the tool after the
    /// crash prompt below.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Only exceptions that propagate out of Application.Run reach this handler; the
            // message loop has already stopped when it runs.
            try
            {
                Application.Run(new MainApp());
            }
            catch (Exception e)
            {
                // Shows only the exception message; no stack trace or inner exception reaches the
                // user.
                System.Windows.Forms.MessageBox.Show(e.Message,"Runtime Error",MessageBoxButtons.OK,MessageBoxIcon.Error);

                var sendemailbut = System.Windows.Forms.MessageBox.Show("Would you like to report the tool crash ?","Question",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
                if (sendemailbut == DialogResult.Yes)
                {
                    // With no host or port given, the client takes its settings from the
                    // application configuration file.
                    SmtpClient client = new SmtpClient();
                    // Specify the email sender.
                    // Create a mailing address that includes a UTF8 character
                    // in the display name.
                    MailAddress from = new MailAddress("jane@contoso.com","Jane Ø Clayton",System.Text.Encoding.UTF8);
                    // Set destinations for the email message.
                    MailAddress to = new MailAddress("ben@contoso.com");
                    // Specify the message content.
                    MailMessage message = new MailMessage(from,to);
                    message.Body = "This is a test email message sent by an application. ";
                    // Include some non-ASCII characters in body and subject.
                    string someArrows = new string(new char[] { '\u2190','\u2191','\u2192','\u2193' });
                    // BodyEncoding and SubjectEncoding are set to UTF-8 so the non-ASCII arrow
                    // characters survive encoding.
                    message.Body += Environment.NewLine + someArrows;
                    message.BodyEncoding = System.Text.Encoding.UTF8;
                    message.Subject = "test message 1" + someArrows;
                    message.SubjectEncoding = System.Text.Encoding.UTF8;

                    // Set the method that is called back when the send operation ends.
                    client.SendCompleted += new
                    SendCompletedEventHandler(SendCompletedCallback);
                    // The userState can be any object that allows your callback
                    // method to identify this send operation.
                    // For this example, the userToken is a string constant.
                    string userState = "test message1";
                    // SendAsync returns immediately; the process must stay alive until
                    // SendCompleted fires, or the send is lost.
                    client.SendAsync(message,userState);
                    Console.WriteLine("Sending message... press c to cancel mail. Press any other key to exit.");

                    // Blocks until a line of input arrives; with no console that is at once, so
                    // the send's end is then awaited too. It is reported through this thread's
                    // message queue, which is pumped meanwhile.
                    Console.ReadLine();
                    while (!MailSent.WaitOne(100))
                        Application.DoEvents();
                }
            }


        }

        /// <summary>
        /// Set when the crash report's send ends, sent or failed.
        /// </summary>
        private static readonly System.Threading.ManualResetEvent MailSent = new System.Threading.ManualResetEvent(false);

        private static void SendCompletedCallback(object sender,System.ComponentModel.AsyncCompletedEventArgs e)
        {
            MailSent.Set();
        }
    }
}
