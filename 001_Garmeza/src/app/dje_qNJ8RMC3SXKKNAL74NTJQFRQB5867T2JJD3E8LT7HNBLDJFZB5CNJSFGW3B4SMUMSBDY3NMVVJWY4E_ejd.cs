namespace a
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Media3D;
    using System.Windows.Media.TextFormatting;
    

    public sealed partial class dje_qNJ8RMC3SXKKNAL74NTJQFRQB5867T2JJD3E8LT7HNBLDJFZB5CNJSFGW3B4SMUMSBDY3NMVVJWY4E_ejd : System.Windows.Controls.UserControl, System.IDisposable
    {
        private aix browser; 
        public dje_qNJ8RMC3SXKKNAL74NTJQFRQB5867T2JJD3E8LT7HNBLDJFZB5CNJSFGW3B4SMUMSBDY3NMVVJWY4E_ejd() 
        {
            ajn.iqm(this, StringTable.GetString(1609492510));
        }

        public void kzs(aix x)
        {
            browser = x;
            if (!kzq.Children.Contains(browser))
            {
                kzq.Children.Add(browser);
            }
        }

        public void kzt(
          object x,
          System.EventArgs y)
        {
            kzq.Children.Remove(browser);
        }

        public void kzu(int index, string prefix, string suffix)
        {
            var request = new NavigateRequest();
            request.owner = this;
            request.address = JoinParts(new string[] { prefix, index.ToString(), suffix ?? StringTable.GetString(1609441899) });
            if (browser != null)
            {
                Dispatcher.Invoke(new System.Action(request.Navigate));
            }
        }

        private  string JoinParts(string[] x)
        {
            var y = StringTable.GetString(1609441907);
            string[] arr = x;
            return string.Join(y, arr);
        }

        public void Dispose()
        {
            kzq.Children.Remove(browser);
        }

        private sealed class NavigateRequest
        {
            public dje_qNJ8RMC3SXKKNAL74NTJQFRQB5867T2JJD3E8LT7HNBLDJFZB5CNJSFGW3B4SMUMSBDY3NMVVJWY4E_ejd owner;
            public string address;

            internal void Navigate()
            {
                owner.browser.Source = new Uri(address);
            }
        }
    }
}
