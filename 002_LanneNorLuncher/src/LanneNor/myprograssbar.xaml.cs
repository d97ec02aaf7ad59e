/*
 * A segmented progress bar. Setting Value stores the number, then shows or hides each of fifty
 * rectangles from the markup, rc0 to rc49. Each rectangle has a threshold that rises by two per
 * segment. The getter only returns the last value set, and nothing here clamps it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace LanneNor
{
    public partial class myPrograssBar : UserControl
    {
        public myPrograssBar()
        {
            InitializeComponent();
        }

        private double m_value;
        public double Value
        {
            set
            {
                // The value must be stored before the SetpbItem calls, because each call reads
                // m_value instead of taking the new value as an argument.
                m_value = value;
                // Segment rcN has threshold 2*(N+1). So Value 37 shows rc0 through rc17
                // (thresholds 2 to 36) and hides rc18 onward. Zero or less hides every segment,
                // and 100 or more shows all fifty.
                SetpbItem(2, rc0);
                SetpbItem(4, rc1);
                SetpbItem(6, rc2);
                SetpbItem(8, rc3);
                SetpbItem(10, rc4);
                SetpbItem(12, rc5);
                SetpbItem(14, rc6);
                SetpbItem(16, rc7);
                SetpbItem(18, rc8);
                SetpbItem(20, rc9);
                SetpbItem(22, rc10);
                SetpbItem(24, rc11);
                SetpbItem(26, rc12);
                SetpbItem(28, rc13);
                SetpbItem(30, rc14);
                SetpbItem(32, rc15);
                SetpbItem(34, rc16);
                SetpbItem(36, rc17);
                SetpbItem(38, rc18);
                SetpbItem(40, rc19);
                SetpbItem(42, rc20);
                SetpbItem(44, rc21);
                SetpbItem(46, rc22);
                SetpbItem(48, rc23);
                SetpbItem(50, rc24);
                SetpbItem(52, rc25);
                SetpbItem(54, rc26);
                SetpbItem(56, rc27);
                SetpbItem(58, rc28);
                SetpbItem(60, rc29);
                SetpbItem(62, rc30);
                SetpbItem(64, rc31);
                SetpbItem(66, rc32);
                SetpbItem(68, rc33);
                SetpbItem(70, rc34);
                SetpbItem(72, rc35);
                SetpbItem(74, rc36);
                SetpbItem(76, rc37);
                SetpbItem(78, rc38);
                SetpbItem(80, rc39);
                SetpbItem(82, rc40);
                SetpbItem(84, rc41);
                SetpbItem(86, rc42);
                SetpbItem(88, rc43);
                SetpbItem(90, rc44);
                SetpbItem(92, rc45);
                SetpbItem(94, rc46);
                SetpbItem(96, rc47);
                SetpbItem(98, rc48);
                SetpbItem(100, rc49);
            }
            get
            {
                return m_value;
            }
        }
        /// <summary>
        /// The comparison is inclusive, so a value exactly at a threshold shows that segment.
        /// Hidden, unlike Collapsed, keeps the rectangle's layout space, so visible segments do not
        /// shift position.
        /// </summary>
        void SetpbItem(double Size, Rectangle rc)
        {
            if (m_value >= Size)
            {
                rc.Visibility = Visibility.Visible;
            }
            else
            {
                rc.Visibility = Visibility.Hidden;
            }
        }
    }
}
