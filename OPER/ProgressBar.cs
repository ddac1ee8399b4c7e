using System.Windows.Forms;

namespace cn.edu.peltevan.CA.OPER
{
    /// <summary>
    /// 进度窗口，按“取消”后flag为true，运算停止
    /// </summary>
    public class ProgressBar : Form
    {
        public bool flag = false;
        private System.Windows.Forms.ProgressBar bar = new System.Windows.Forms.ProgressBar();
        private Label label = new Label();
        private Button cancel = new Button();
        public ProgressBar()
        {
            Text = "CA";
            ClientSize = new System.Drawing.Size(300, 80);
            bar.SetBounds(10, 10, 280, 23);
            label.SetBounds(10, 45, 100, 23);
            cancel.SetBounds(210, 45, 80, 23);
            cancel.Text = "Cancel";
            cancel.Click += delegate { flag = true; };
            Controls.AddRange(new Control[] { bar, label, cancel });
        }
        public void Progress_num(int i, int n)
        {
            bar.Maximum = n;
            bar.Value = i;
        }
        public void ShowText(string str)
        {
            label.Text = str;
        }
    }
}
