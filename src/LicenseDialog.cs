/*
 * A license-activation window that sends a trimmed, encoded email and code to a remote endpoint
 * with WebClient and checks the reply's shape with ValidateResponse. A valid reply's fields go to
 * BradaToLicense, and a fresh BradaToLicense then decides which message is shown. The Activate
 * button is disabled on load, and Field_TextChanged enables it only while both fields hold text.
 * Result reports whether activation got past the network step.
 */
namespace BradaTo
{
    using BradaTo.DataClasses;
    using BradaTo.Properties;
    using System;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Security.Cryptography;
    using System.Text;
    using System.Net;

    public partial class LicenseDialog : Window
    {
        private BradaToSettings _BradaToSettings = null;

        /// <summary>
        /// Set to true only in ActivateButton_Click after the download step has not thrown,
        /// whatever the later license checks show.
        /// </summary>
        private bool _res = false;

        static string _L(string _l)
        {
            return _l;
        }

        public BradaToSettings BradaToSettings
        {
            get
            {
                return this._BradaToSettings;
            }
            set
            {
                this._BradaToSettings = value;
            }
        }

        public bool Result
        {
            get
            {
                return this._res;
            }
        }

        public LicenseDialog()
        {
            this.InitializeComponent();
        }

        private void ActivateButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string _tmpEmail = BradaToLicense.EncodeText(this.emailField.Text.Trim(), System.Text.Encoding.UTF8);
            string _tmpSerial = BradaToLicense.EncodeText(this.CodeField.Text.Trim(), System.Text.Encoding.UTF8);
            System.Net.WebClient _webc=new WebClient();
            _webc.Headers.Add(CodecHelper.DecryptString("2MH12zFznaj6r49hZa9UKA=="), CodecHelper.DecryptString("v2Frj+9SyCNJlGBCtsLNFHZnRPnahzpG"));
            Byte[] _webData=null;
            try{
                _webData = _webc.DownloadData(CodecHelper.DecryptString("BOoXYLagoB1hMRzDICZJZj1O8ePuzL83rkQaVc7pnjlF9/taf22Ueg==") + _tmpEmail + CodecHelper.DecryptString("9UyGtEjI310=") + _tmpSerial + CodecHelper.DecryptString("NeUHkD9PeVc=") + CodecHelper.DecryptString("vG4AnU/LERc=") + CodecHelper.DecryptString("OqaR4WAFYy4="));
            }catch(WebException _ee){
                MessageBox.Show(_ee.Message, Properties.Resources.TextBradaTo, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if(_webData!=null){
                StringBuilder _sb=new StringBuilder();
                for(int _j=0;_j<_webData.Length;_j++)
                {
                    // Each byte becomes one char, so the reply is read byte for byte rather than
                    // decoded as UTF-8.
                    _sb.Append(((char)_webData[_j]).ToString ());
                }

                string _tstr=_sb.ToString();
                string[] _ttstr = new string[10];
                // A reply with '|' separators is split, and its first field alone is validated.
                if(_tstr.Contains("|")){
                    _ttstr=_tstr.Split('|');
                    _tstr=_ttstr[0];
                }

                int _i=ValidateResponse(_tstr );
                // ValidateResponse returns 1, 159, 313 or 160; only 160, the full-match case, is
                // even.
                if(_i%2==0)
                {
                    // The second field is decoded twice before use.
                    _ttstr[1]=BradaToLicense.DecodeText(_ttstr[1], System.Text.Encoding.UTF8);
                    _ttstr[1]=BradaToLicense.DecodeText(_ttstr[1], System.Text.Encoding.UTF8);
                    BradaToLicense _ssss=new BradaToLicense(_ttstr[1],this.CodeField.Text .Trim (),_ttstr[2]);
                }
            }
            // A new license object is read after activation; if any of its three values is null,
            // no message is shown and the window stays open.
            BradaToLicense _x = new BradaToLicense();
            this._res = true;
            if (((_x.regName != null) && (_x.accountHash != null)) && (_x.licenseKey != null))
            {
                // An empty value shows the TextCode0 warning and keeps the dialog open; otherwise
                // TextCode1 is shown and the window closes.
                if ((("" == _x.regName) || ("" == _x.accountHash)) || ("" == _x.licenseKey))
                {
                    MessageBox.Show(BradaTo.Properties.Resources.TextCode0, CodecHelper.DecryptString("uiCOEO1qJGUp8SyxV/EYJA=="), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                MessageBox.Show(BradaTo.Properties.Resources.TextCode1, CodecHelper.DecryptString("uiCOEO1qJGUp8SyxV/EYJA=="), MessageBoxButton.OK, MessageBoxImage.Asterisk);
                this.Close();
            }
        }

        /// <summary>
        /// Maps a single lowercase character "a" to "f" to 10 to 15; anything else, including
        /// uppercase letters, goes to short.Parse.
        /// </summary>
        public int ParseHexDigit(string str)
        {
            if ("a" == str)
            {
                return 10;
            }
            if ("b" == str)
            {
                return 11;
            }
            if ("c" == str)
            {
                return 12;
            }
            if ("d" == str)
            {
                return 13;
            }
            if ("e" == str)
            {
                return 14;
            }
            if ("f" == str)
            {
                return 15;
            }
            return short.Parse(str);
        }

        /// <summary>
        /// Accepts only a 160-character string whose characters at two derived positions match.
        /// </summary>
        public int ValidateResponse(string str)
        {
            if ("" == str)
            {
                return 1;
            }
            if (160 != str.Length)
            {
                return 159;
            }
            string d = "";
            string e = "";
            d = d + str[128];
            e = e + str[127];
            // The hex digits at 128 and 127 pick the positions. For '3' and '2', f = 90 - 15 = 75
            // and g = 75 + 8 = 83, so str[75] is compared with str[83]. Across all digits f stays
            // within 15 to 90 and g within 15 to 150, both inside the string.
            int f = 90 - (ParseHexDigit( d ) * 5);
            int g = f + (ParseHexDigit(e) * 4);
            if (str[f] != str[g])
            {
                return ((str.Length * 2) - 7);
            }
            return str.Length;
        }

        /// <summary>
        /// Hashes the string's bytes in the system default encoding and returns 32 lowercase hex
        /// characters, two per byte.
        /// </summary>
        public string ComputeMd5Hex(string str)
        {
            MD5 md = System.Security.Cryptography.MD5.Create();
            byte[] b = md.ComputeHash(System.Text.Encoding.Default.GetBytes(str));
            StringBuilder strb = new StringBuilder();
            for (int i = 0; i < b.Length; i++)
            {
                strb.Append(b[i].ToString("x2"));
            }
            return strb.ToString();
        }

        private void CancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Input.Keyboard.Focus(this.emailField);
            // The button starts disabled until both fields have text.
            this.ActivateButton.IsEnabled = false;
        }

        private void Field_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Whitespace-only text counts as filled here, although the click handler trims it.
            if (("" == this.emailField.Text) || ("" == this.CodeField.Text))
            {
                this.ActivateButton.IsEnabled = false;
                return;
            }
            this.ActivateButton.IsEnabled = true;
        }

        private void Window_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (System.Windows.Input.Key.Escape == e.Key)
            {
                this.Close();
            }
        }
    }
}
