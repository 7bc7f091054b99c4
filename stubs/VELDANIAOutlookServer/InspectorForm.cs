// Stands in for the Outlook host program: an Inspector window showing one mail, with the add-in's
// inspector buttons and its form region. A mail not sent yet can be edited and sent. Closing the window closes the Inspector.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace VELDANIAOutlookServer
{
    /// <summary>
    /// Builds an inspector window from the Inspector's current mail, with header rows, a body box,
    /// the add-in's region and buttons, and a Send button only while unsent. A half-second timer
    /// copies the mail's To, Subject and Body into the boxes when they change, and closing either
    /// the window or the Inspector closes the other.
    /// </summary>
    internal class InspectorForm : Form
    {
        private readonly Outlook.Inspector oInspector;
        private readonly Outlook.MailItem oMail;
        private readonly TextBox tbTo = new TextBox();
        private readonly TextBox tbSubject = new TextBox();
        private readonly TextBox tbBody = new TextBox();

        public InspectorForm(Outlook.Inspector Inspector, AddinHost Host)
        {
            oInspector = Inspector;
            oMail = (Outlook.MailItem)Inspector.CurrentItem;
            Text = Inspector.Caption;
            Width = 700;
            Height = 500;

            TableLayoutPanel tlpHeader = new TableLayoutPanel();
            tlpHeader.Dock = DockStyle.Top;
            tlpHeader.AutoSize = true;
            tlpHeader.ColumnCount = 2;
            tlpHeader.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlpHeader.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(tlpHeader, "From:", ReadOnlyBox(oMail.Sent ? oMail.SenderName + " <" + oMail.SenderEmailAddress + ">" : ""));
            AddRow(tlpHeader, "To:", tbTo);
            AddRow(tlpHeader, "Subject:", tbSubject);
            if (oMail.Sent)
                AddRow(tlpHeader, "Sent:", ReadOnlyBox(oMail.SentOn.ToString("g")));
            ShowChanges();
            // The add-in may change the open mail (e.g. a link mail it fills); the window follows.
            Timer tmrChanges = new Timer();
            tmrChanges.Interval = 500;
            tmrChanges.Tick += delegate { ShowChanges(); };
            tmrChanges.Start();
            FormClosed += delegate { tmrChanges.Dispose(); };
            tbBody.Multiline = true;
            tbBody.ScrollBars = ScrollBars.Vertical;
            tbBody.Dock = DockStyle.Fill;
            tbTo.ReadOnly = tbSubject.ReadOnly = tbBody.ReadOnly = oMail.Sent;

            Controls.Add(tbBody);
            Control oRegion = Host.GetFormRegion(oMail);
            if (oRegion != null)
                Controls.Add(oRegion);
            Controls.Add(tlpHeader);
            if (Host.HasRibbon)
            {
                System.Xml.XmlDocument oRibbon = Host.GetRibbon(oMail.Sent ? "Microsoft.Outlook.Mail.Read" : "Microsoft.Outlook.Mail.Compose") ?? Host.GetRibbon("Microsoft.Outlook.Inspector");
                if (oRibbon != null)
                    Controls.Add(new AddinStrip(Host, Inspector, oRibbon));
            }
            else
            {
                Controls.Add(new AddinStrip(Host, Inspector.CommandBars));
            }
            if (!oMail.Sent)
            {
                ToolStrip tsHost = new ToolStrip();
                tsHost.Items.Add("Send", null, delegate { Send(); });
                Controls.Add(tsHost);
            }

            ((Outlook.InspectorEvents_10_Event)Inspector).Close += delegate
            {
                if (IsHandleCreated && !IsDisposed)
                    BeginInvoke((MethodInvoker)Close);
            };
            // Closing throws away any changes without asking, unlike Outlook, which offers to save
            // an edited mail that has not been sent.
            FormClosed += delegate { oInspector.Close(Outlook.OlInspectorClose.olDiscard); };
        }

        public Outlook.Inspector Inspector
        {
            get { return oInspector; }
        }

        private void Send()
        {
            oMail.To = tbTo.Text;
            oMail.Subject = tbSubject.Text;
            oMail.Body = tbBody.Text;
            try
            {
                oMail.Send();
            }
            catch (COMException ex)
            {
                MessageBox.Show(this, ex.Message, "VELDANIAOutlookServer");
            }
        }

        private string sShownTo, sShownSubject, sShownBody;

        private void ShowChanges()
        {
            if (oMail.To != sShownTo)
                tbTo.Text = sShownTo = oMail.To;
            if (oMail.Subject != sShownSubject)
                tbSubject.Text = sShownSubject = oMail.Subject;
            if (oMail.Body != sShownBody)
                tbBody.Text = (sShownBody = oMail.Body).Replace("\r\n", "\n").Replace("\n", "\r\n");
        }

        private static TextBox ReadOnlyBox(string sText)
        {
            TextBox tb = new TextBox();
            tb.Text = sText;
            tb.ReadOnly = true;
            return tb;
        }

        private static void AddRow(TableLayoutPanel tlp, string sLabel, Control oControl)
        {
            Label lbl = new Label();
            lbl.Text = sLabel;
            lbl.AutoSize = true;
            lbl.Anchor = AnchorStyles.Left;
            oControl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            tlp.Controls.Add(lbl);
            tlp.Controls.Add(oControl);
        }
    }
}
