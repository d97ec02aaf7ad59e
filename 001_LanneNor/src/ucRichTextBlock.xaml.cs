using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace LanneNor
{
    /// <summary>
    /// 자막 표시창. 글자는 Run 단위로 붙고, "\r" 은 줄바꿈이 된다.
    /// </summary>
    public partial class ucRichTextBlock : UserControl
    {
        public enum TEXT_ALIGN
        {
            Left,
            Center,
            Right
        }

        private TEXT_ALIGN m_TextAlign = TEXT_ALIGN.Center;
        private Color m_FontColor = Colors.White;

        public ucRichTextBlock()
        {
            InitializeComponent();
        }

        public TEXT_ALIGN TextAlign
        {
            get { return m_TextAlign; }
            set
            {
                m_TextAlign = value;
                if (m_TextAlign == TEXT_ALIGN.Left)
                    paraText.TextAlignment = TextAlignment.Left;
                else if (m_TextAlign == TEXT_ALIGN.Right)
                    paraText.TextAlignment = TextAlignment.Right;
                else
                    paraText.TextAlignment = TextAlignment.Center;
            }
        }

        public Thickness Margin_CAP
        {
            get { return rtbText.Margin; }
            set { rtbText.Margin = value; }
        }

        public int FontSize_CAP
        {
            get { return (int)rtbText.FontSize; }
            set { rtbText.FontSize = value; }
        }

        /// <summary>
        /// 색 지정이 없는 자막의 기본 글자색.
        /// </summary>
        public Color FontColor_CAP
        {
            get { return m_FontColor; }
            set { m_FontColor = value; }
        }

        public void Clear()
        {
            paraText.Inlines.Clear();
        }

        public void Add_Text(string text)
        {
            AddRun(text, m_FontColor);
        }

        /// <summary>
        /// color 는 SAMI 의 color= 값 그대로이다. 예: "#FFFF00", yellow
        /// 읽을 수 없는 색이면 기본 글자색으로 붙인다.
        /// </summary>
        public void Add_Text(string text, string color)
        {
            Color clr = m_FontColor;
            try
            {
                clr = (Color)ColorConverter.ConvertFromString(color.Trim().Trim('"', '\''));
            }
            catch
            {}
            AddRun(text, clr);
        }

        private void AddRun(string text, Color color)
        {
            if (text == "\r")
            {
                paraText.Inlines.Add(new LineBreak());
                return;
            }
            Run run = new Run(text);
            run.Foreground = new SolidColorBrush(color);
            paraText.Inlines.Add(run);
        }

        /// <summary>
        /// 창 너비를 넘지 않도록 하여 자막이 창 안에서 줄바꿈되게 한다.
        /// </summary>
        public void ParentSizeChanged(double width)
        {
            this.MaxWidth = width;
        }
    }
}
