/*
 * Exposes SOAP web methods that write fixed files on the server and send a fixed HTML email. ToCSV
 * keeps its rows in memory and writes them to its path only when SaveCSV is called, so WriteToCSV
 * must come first for any rows to reach the file. Each CreateCSV call builds a fresh writer, so
 * the file ends up holding just that call's single row.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.WebSockets;

namespace WebApplication1
{
    public class ToCSV
    {
        string path;
        StringBuilder sb;


        public ToCSV(string Path)
        {
            path = Path;
            sb = new StringBuilder();
        }

        public void WriteToCSV(string a,string b, string c)
        {
            string line = Field(a) + "," + Field(b) + "," + Field(c);
            sb.AppendLine(line);
        }

        static string Field(string s)
        {
            // Quotes a field only when it contains a comma, a quote or a line break, and doubles
            // any inner quotes: x"y becomes "x""y" and a,b becomes "a,b"; null is returned as is
            // and concatenates as an empty field.
            return s == null || s.IndexOfAny(",\"\r\n".ToCharArray()) < 0 ? s : "\"" + s.Replace("\"", "\"\"") + "\"";
        }

        public void SaveCSV()
        {
            // Opens the path without append, so an existing file is replaced; this StreamWriter
            // constructor writes UTF-8.
            StreamWriter sw = new StreamWriter(path);
            sw.Write(sb);
            sw.Close();
        }
    }




    /// <summary>
    /// Zusammenfassungsbeschreibung für WebService1
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class WebService1 : System.Web.Services.WebService
    {

        [WebMethod]
        public string HelloWorld()
        {
            return "Hello World";
        }


        [WebMethod]
        public void test()
        {

            TextWriter writer = new StreamWriter("C:\\users\\someuser\\Desktop\\test\\config.ini");
            writer.WriteLine("Test0101010");
            writer.Close();
        }

        // Create File
        [WebMethod]
        public void CreateCSV(string a, string b, string c)
        {
            ToCSV writer = new ToCSV("C:\\temp\\test.csv");
            writer.WriteToCSV(a,b,c);
            writer.SaveCSV();
        }


        [WebMethod]
        public void SendEmail()
        {
            SendMail();
        }



        public void SendMail()
        {


            // The newlines are turned into br tags below because the body is sent as HTML.
            string dummytext = "<p>Header</p>" + "Guten Tag,\n" +
                "leider konnten wir Sie telefonisch nicht erreichen...\n\n" +
                "Im Anhang erhalten Sie bereits vorab eine Übersicht über die " +
                "Leistungen unseres Unternehmens....\n\nWir freuen uns auf Ihre Rückmeldung. \n\n" +
            "Mit freundlichen Grüßen\n...";


            MailMessage mail = new MailMessage("sender@mail.example",
               "recipient@company.example", "Hello", dummytext.Replace("\n", "<br>"));
            mail.IsBodyHtml = true;
            
            // The host comes from the SMTP_HOST environment variable, with a fixed fallback; port
            // 587 with EnableSsl upgrades the connection through STARTTLS.
            SmtpClient client = new SmtpClient(Environment.GetEnvironmentVariable("SMTP_HOST") ?? "smtp.gmail.com", 587);

            client.Credentials = new NetworkCredential("sender@mail.example",
                "<SMTP_PASSWORD>");
            client.EnableSsl = true;


            // ssl/tls

            client.EnableSsl = true;// make ssl true


            // Disposing both releases the connection; a failed Send throws SmtpException, which
            // then reaches the caller of the web method.
            using (mail) using (client) client.Send(mail);

            Console.WriteLine("Email Sended Successfully");
        }

    }
}
