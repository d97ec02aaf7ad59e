/*
 * A WPF control that shows five channel numbers: two before the current one, the current one, and
 * two after. Pressing the up or down button starts an animated shift. Each click handler sets a
 * busy flag, fills the tb*_Cur text blocks and starts a storyboard. That storyboard's Completed
 * handler clears the flag, moves the five values along by one slot and then raises OnChUp or
 * OnChDown. The outermost slot on the side the values move away from keeps its old value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace LanneNor
{
    public partial class ucZappingCtrl : UserControl
    {
        //===============================================================
        //Create Event
        //---------------------------------------------------------------
        //Ch Highlight 이전이 될때..
        //===============================================================
        public EventHandler OnChDown;
        //--------------------------------------------------------
        //Ch High Light 다음...
        //--------------------------------------------------------
        public EventHandler OnChUp;
        //-------------------------------------------------------


        Storyboard m_sbUp;
        Storyboard m_sbDown;
        //---------------------------------------------------------------
        //Ch Number  CH 현재
        //---------------------------------------------------------------

        long m_n2PreCh = 1;
        /// <summary>
        /// The setter stores the value and then writes it into its text block with at least three
        /// digits. For example, 7 shows as "CH 007" and 1234 shows as "CH 1234".
        /// </summary>
        public long ChNum_2Pre 
        {
            get { return m_n2PreCh; }
            set 
            { 
                m_n2PreCh = value;
                tb1.Text = String.Format("CH {0:d3}", value);
            }
        }

        long m_nPreCh = 2;
        public long ChNum_Pre 
        {
            get { return m_nPreCh;  }
            set
            { 
                m_nPreCh = value;
                tb2.Text = String.Format("CH {0:d3}", value);
            }
        }

        long m_nCurCh = 3;
        public long ChNum_Cur 
        {
            get { return m_nCurCh;  }
            set
            {
                m_nCurCh = value;
                tb3.Text = String.Format("CH {0:d3}", value);
            }
        }

        long m_nNextCh = 4;
        public long ChNum_Next 
        {
            get { return m_nNextCh; }
            set
            {
                m_nNextCh = value;
                tb4.Text = String.Format("CH {0:d3}", value);
            }
        }

        long m_n2NextCh = 5;
        public long ChNum_2Next 
        {
            get { return m_n2NextCh; }
            set
            {
                m_n2NextCh = value;
                tb5.Text = String.Format("CH {0:d3}", value);
            }
        }

        /// <summary>
        /// Set by a click handler and cleared by the matching Completed handler. While it is true,
        /// any further button press is ignored.
        /// </summary>
        bool IsMoveStoryboard;
        //---------------------------------------------------------------
        public ucZappingCtrl()
        {
            InitializeComponent();

            // Click fires when the button is pressed down, not when it is released.
            btnChUp.ClickMode = ClickMode.Press;
            btnChDown.ClickMode = ClickMode.Press;

            InitEvent();

            // Must run after InitializeComponent so that FindResource can reach the sbChUp and
            // sbChDown resources.
            InitStoryboard();
        }

        private void InitStoryboard()
        {
            m_sbUp = (Storyboard)this.FindResource("sbChUp");
            m_sbUp.Completed += new EventHandler(sbChUp_Completed);

            m_sbDown = (Storyboard)this.FindResource("sbChDown");
            m_sbDown.Completed += new EventHandler(sbChDown_Completed);
        }

        void sbChUp_Completed(object sender, EventArgs e)
        {
            // The flag is cleared before the event is raised, so an OnChUp handler can start
            // another shift straight away.
            IsMoveStoryboard = false;
            //--------------------------------------------------------
            ChNum_2Pre = ChNum_Pre;
            // Values are copied from the outer end inward, so each slot reads its neighbour before
            // that neighbour is overwritten. For example, 1,2,3,4,5 becomes 2,3,4,5,5.
            ChNum_Pre = ChNum_Cur;
            ChNum_Cur = ChNum_Next;
            ChNum_Next = ChNum_2Next;

            if (OnChUp != null)
            {
                // Subscribers receive null for both the sender and the event args.
                OnChUp(null, null);
            }
        }

        void sbChDown_Completed(object sender, EventArgs e)
        {
            IsMoveStoryboard = false;
            //--------------------------------------------------------
            ChNum_2Next = ChNum_Next;
            // Values move toward the Next side. For example, 1,2,3,4,5 becomes 1,1,2,3,4.
            ChNum_Next = ChNum_Cur;
            ChNum_Cur = ChNum_Pre;
            ChNum_Pre = ChNum_2Pre;

            if (OnChDown != null)
            {
                OnChDown(null, null);
            }
        }

        private void InitEvent()
        {
            btnChDown.Click += new RoutedEventHandler(btnChDown_Click);
            btnChUp.Click += new RoutedEventHandler(btnChUp_Click);
        }

        public void btnChUp_Click(object sender, RoutedEventArgs e)
        {
            if(IsMoveStoryboard)
            {
                return;
            }
            IsMoveStoryboard = true;

            //----------------------------
            tb2_Cur.Text = tb3.Text;
            // Slots 2 to 4 are preloaded with the texts they will hold once the upward shift
            // completes.
            tb3_Cur.Text = tb4.Text;
            tb4_Cur.Text = tb5.Text;
            //--------------------------------------------------------
            this.BeginStoryboard(m_sbUp);
        }

        public void btnChDown_Click(object sender, RoutedEventArgs e)
        {
            if (IsMoveStoryboard)
            {
                return;
            }
            IsMoveStoryboard = true;

            //-----------------------------
            tb2_Cur.Text = tb1.Text;
            // Slots 2 to 4 are preloaded with the texts they will hold once the downward shift
            // completes.
            tb3_Cur.Text = tb2.Text;
            tb4_Cur.Text = tb3.Text;
            //--------------------------------------------------------
            this.BeginStoryboard(m_sbDown);
        }

    }
}
