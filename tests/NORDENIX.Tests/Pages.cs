using System.Windows.Forms;
using NORDENIX.UI;

namespace NORDENIX.Tests
{
    /// <summary>What the page tests share: finding a page's control, and closing the message boxes a step opens.</summary>
    public static class Pages
    {
        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>A started timer that closes every form but the page after 3 s. It runs inside a message box's modal
        /// loop, so a step that shows one goes on instead of waiting; dispose it when the step is done.</summary>
        public static System.Windows.Forms.Timer ClosingOthers(Form page)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 3000 };
            timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(shown => shown != page).ToList().ForEach(shown => shown.Close());
            timer.Start();
            return timer;
        }

        /// <summary>Runs the page's Save, closing the box it shows.</summary>
        public static bool Save(BaseForm page)
        {
            using (ClosingOthers(page))
                return page.saveAction();
        }
    }
}
