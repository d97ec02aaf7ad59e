/*
 * Number spinner that keeps its value as the text of tbNumber, clamped between MinNumber and
 * MaxNumber (0 and 10000 by default). The up and down buttons step it by one and raise
 * NumberChanged. Setting Number or either bound in code changes the text without raising that
 * event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace LanneNor
{
    public partial class ucNumEdit : System.Windows.Controls.UserControl
    {
        #region Event 선언

        /// <summary>
        /// Raised only by the up and down buttons.
        /// </summary>
        public event System.EventHandler NumberChanged;
        #endregion
        private int m_MinNumber;

        public int MinNumber
        {
            get
            {
                return m_MinNumber;
            }
            set
            {
                m_MinNumber = value;
                // Raising the minimum above the current value pulls the value up to it, for
                // example from 3 to a new minimum of 5.
                if (m_MinNumber > Number)
                {
                    Number = m_MinNumber;
                }
            }
        }
        public int MaxNumber
        {
            get
            {
                return m_MaxNumber;
            }
            set
            {
                m_MaxNumber = value;
                if (m_MaxNumber < Number)
                {
                    Number = m_MaxNumber;
                }
            }
        }
        private int m_MaxNumber = 10000;

        #region Constructor
        public ucNumEdit()
        {
            InitializeComponent();
            InitEvent();
        }
        private void InitEvent()
        {
            btnUp.Click += new RoutedEventHandler(btnUp_Click);
            btnDown.Click += new RoutedEventHandler(btnDown_Click);
        }

        #endregion

        #region Property

        public int Number
        {
            get
            {
                // The value lives only in the text, so non-numeric text makes this getter throw a
                // FormatException.
                return Convert.ToInt32(tbNumber.Text);
            }
            set
            {
                // An equal value returns early; otherwise the value is clamped, so setting 12000
                // with the default bounds stores 10000.
                if (int.Parse(this.tbNumber.Text) == value)
                {
                    return;
                }
                else
                {
                    int nValue = value;
                    if (nValue < MinNumber)
                    {
                        nValue = MinNumber;
                    }
                    else if (nValue > MaxNumber)
                    {
                        nValue = MaxNumber;
                    }
                    tbNumber.Text = Convert.ToString(nValue);
                }
            }
        }
        #endregion

        #region Event Handler

        private void btnDown_Click(object sender, RoutedEventArgs e)
        {
            int nNumber = Convert.ToInt32(tbNumber.Text);
            nNumber--;
            // Stepping down at the minimum leaves the value unchanged but still raises
            // NumberChanged, with null sender and arguments.
            if (nNumber < MinNumber)
            {
                nNumber = MinNumber;
            }
            tbNumber.Text = Convert.ToString(nNumber);
            if (NumberChanged != null)
            {
                NumberChanged(null, null);
            }
        }

        private void btnUp_Click(object sender, RoutedEventArgs e)
        {            
            int nNumber = Convert.ToInt32(tbNumber.Text);
            nNumber++;
            // Likewise, with the default maximum, 10000 plus one is clamped back to 10000.
            if (nNumber > MaxNumber)
			{
                nNumber = MaxNumber;
			}
            tbNumber.Text = Convert.ToString(nNumber);
            if (NumberChanged != null)
            {
                NumberChanged(null, null);
            }
        }
        #endregion
    }
}
