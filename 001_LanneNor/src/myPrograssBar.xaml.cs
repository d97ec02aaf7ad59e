/*
 * Shows a numeric progress value as a row of fifteen segments, rc0 to rc14, that each light up
 * once the value reaches that segment's threshold. All the logic sits in the Value setter, which
 * stores the number and then recolours every segment in turn, so the display is rebuilt on each
 * assignment rather than updated incrementally. The thresholds step by 6.66 per segment, so a
 * value on a 0 to 100 scale fills the bar from left to right as it grows.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace LanneNor
{
    public partial class myPrograssBar : UserControl
    {
        /// <summary>
        /// Backing store for Value; it starts at 0, but the segments are not coloured from it until
        /// Value is first assigned.
        /// </summary>
        private double m_value = 0;
        /// <summary>
        /// The getter returns exactly what was last set; nothing is clamped, so values below 0 or
        /// above 100 are kept as given.
        /// </summary>
        public double Value
        {
            get
            {
                return (m_value);
            }
            // Each set rewrites Fill and Stroke on all fifteen segments with new brushes, even
            // when the value has not changed, and touches UI elements, so it needs to run on the
            // control's dispatcher thread.
            set
            {
                m_value = value;
                // Segment i (counting from 0) is lit when the value is at least 6.66 × (i + 1).
                // For Value = 20, rc0 to rc2 light (6.66, 13.32, 19.98 ≤ 20) and rc3 stays dark
                // because 26.64 > 20. Anything below 6.66, including negatives, leaves every
                // segment dark, and NaN fails every comparison, so it also leaves all dark.
                if (m_value >= 6.66)
                {
                    // Lit look: a green fill with a darker green outline.
                    rc0.Fill = new SolidColorBrush(Color.FromRgb(134, 230, 47));
                    rc0.Stroke = new SolidColorBrush(Color.FromRgb(100, 170, 25));
                }
                else
                {
                    // Unlit look: fill and stroke share the same grey, so the outline blends into
                    // the segment.
                    rc0.Fill = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                    rc0.Stroke = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                }
                if (m_value >= 13.32)
                {
                    rc1.Fill = new SolidColorBrush(Color.FromRgb(134, 230, 47));
                    rc1.Stroke = new SolidColorBrush(Color.FromRgb(100, 170, 25));
                }
                else
                {
                    rc1.Fill = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                    rc1.Stroke = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                }
                if (m_value >= 19.98)
                {
                    rc2.Fill = new SolidColorBrush(Color.FromRgb(134, 230, 47));
                    rc2.Stroke = new SolidColorBrush(Color.FromRgb(100, 170, 25));
                }
                else
                {
                    rc2.Fill = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                    rc2.Stroke = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                }
                if (m_value >= 26.64)
                {
                    rc3.Fill = new SolidColorBrush(Color.FromRgb(134, 230, 47));
                    rc3.Stroke = new SolidColorBrush(Color.FromRgb(100, 170, 25));
                }
                else
                {
                    rc3.Fill = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                    rc3.Stroke = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                }
                // rc4 is the third of the way point: 5 × 6.66 = 33.3.
                if (m_value >= 33.3)
                {
                    rc4.Fill = new SolidColorBrush(Color.FromRgb(134, 230, 47));
                    rc4.Stroke = new SolidColorBrush(Color.FromRgb(100, 170, 25));
                }
                else
                {
                    rc4.Fill = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                    rc4.Stroke = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                }
                if (m_value >= 39.96)
                {
                    rc5.Fill = new SolidColorBrush(Color.FromRgb(134, 230, 47));
                    rc5.Stroke = new SolidColorBrush(Color.FromRgb(100, 170, 25));
                }
                else
                {
                    rc5.Fill = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                    rc5.Stroke = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                }
                if (m_value >= 46.62)
                {
                    rc6.Fill = new SolidColorBrush(Color.FromRgb(134, 230, 47));
                    rc6.Stroke = new SolidColorBrush(Color.FromRgb(100, 170, 25));
                }
                else
                {
                    rc6.Fill = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                    rc6.Stroke = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                }
                if (m_value >= 53.28)
                {
                    rc7.Fill = new SolidColorBrush(Color.FromRgb(134, 230, 47));
                    rc7.Stroke = new SolidColorBrush(Color.FromRgb(100, 170, 25));
                }
                else
                {
                    rc7.Fill = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                    rc7.Stroke = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                }
                if (m_value >= 59.94)
                {
                    rc8.Fill = new SolidColorBrush(Color.FromRgb(134, 230, 47));
                    rc8.Stroke = new SolidColorBrush(Color.FromRgb(100, 170, 25));
                }
                else
                {
                    rc8.Fill = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                    rc8.Stroke = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                }
                // 10 × 6.66 = 66.6, so two thirds of the bar is lit from here.
                if (m_value >= 66.6)
                {
                    rc9.Fill = new SolidColorBrush(Color.FromRgb(134, 230, 47));
                    rc9.Stroke = new SolidColorBrush(Color.FromRgb(100, 170, 25));
                }
                else
                {
                    rc9.Fill = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                    rc9.Stroke = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                }
                if (m_value >= 73.26)
                {
                    rc10.Fill = new SolidColorBrush(Color.FromRgb(134, 230, 47));
                    rc10.Stroke = new SolidColorBrush(Color.FromRgb(100, 170, 25));
                }
                else
                {
                    rc10.Fill = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                    rc10.Stroke = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                }
                if (m_value >= 79.92)
                {
                    rc11.Fill = new SolidColorBrush(Color.FromRgb(134, 230, 47));
                    rc11.Stroke = new SolidColorBrush(Color.FromRgb(100, 170, 25));
                }
                else
                {
                    rc11.Fill = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                    rc11.Stroke = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                }
                if (m_value >= 86.58)
                {
                    rc12.Fill = new SolidColorBrush(Color.FromRgb(134, 230, 47));
                    rc12.Stroke = new SolidColorBrush(Color.FromRgb(100, 170, 25));
                }
                else
                {
                    rc12.Fill = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                    rc12.Stroke = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                }
                if (m_value >= 93.24)
                {
                    rc13.Fill = new SolidColorBrush(Color.FromRgb(134, 230, 47));
                    rc13.Stroke = new SolidColorBrush(Color.FromRgb(100, 170, 25));
                }
                else
                {
                    rc13.Fill = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                    rc13.Stroke = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                }
                // The last threshold is 100 rather than 15 × 6.66 = 99.9, so a value such as 99.95
                // lights fourteen segments and the bar only shows full at 100 or more.
                if (m_value >= 100)
                {
                    rc14.Fill = new SolidColorBrush(Color.FromRgb(134, 230, 47));
                    rc14.Stroke = new SolidColorBrush(Color.FromRgb(100, 170, 25));
                }
                else
                {
                    rc14.Fill = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                    rc14.Stroke = new SolidColorBrush(Color.FromRgb(63, 63, 63));
                }
            }

        }
        /// <summary>
        /// The constructor only builds the markup tree and does not call the setter, so the
        /// segments keep whatever Fill and Stroke they had until Value is first assigned.
        /// </summary>
        public myPrograssBar()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
