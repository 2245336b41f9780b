// Infragistics UltraWinStatusBar 的替身：Infragistics 在此無法取得，
// 以 Windows Forms 的 StatusStrip 做成的薄類別，只有本程式呼叫到的成員。
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
    /// <summary>UltraStatusBar 替身</summary>
    public class UltraStatusBar : StatusStrip
    {
        public UltraStatusBar()
        {
            Panels = new UltraStatusPanelsCollection(Items);
        }

        public UltraStatusPanelsCollection Panels { get; private set; }
    }

    /// <summary>狀態列面板集合：以 Key 取面板</summary>
    public class UltraStatusPanelsCollection
    {
        private ToolStripItemCollection _Items;

        public UltraStatusPanelsCollection(ToolStripItemCollection AItems)
        {
            _Items = AItems;
        }

        public UltraStatusPanel this[string AKey]
        {
            get { return (UltraStatusPanel)_Items[AKey]; }
        }

        public void AddRange(UltraStatusPanel[] APanels)
        {
            _Items.AddRange(APanels);
        }
    }

    /// <summary>狀態列面板：顯示文字；Maximum 大於 0 時畫出進度</summary>
    public class UltraStatusPanel : ToolStripStatusLabel
    {
        public UltraStatusPanel()
        {
            ProgressBarInfo = new ProgressBarInfo(this);
        }

        public string Key
        {
            get { return Name; }
            set { Name = value; }
        }

        public ProgressBarInfo ProgressBarInfo { get; private set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ProgressBarInfo.Maximum > 0) e.Graphics.FillRectangle(Brushes.SteelBlue, 0, 2, Width * ProgressBarInfo.Value / ProgressBarInfo.Maximum, Height - 4);
        }
    }

    /// <summary>面板的進度值</summary>
    public class ProgressBarInfo
    {
        private ToolStripItem _Panel;
        private int _Value;

        public ProgressBarInfo(ToolStripItem APanel)
        {
            _Panel = APanel;
        }

        public int Maximum { get; set; }

        public int Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                _Panel.Invalidate();
            }
        }
    }
}
