using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

// Drives controls as a user would: a shown form, key presses through the controls' own handlers.
static class Ui
{
    public static Form Host(params Control[] controls)
    {
        Form form = new Form();
        form.Controls.AddRange(controls);
        form.Show();
        Application.DoEvents();
        return form;
    }

    static object Raise(Control control, string method, EventArgs e)
    {
        return control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
            .Invoke(control, new object[] { e });
    }

    /// <summary>Presses each key; a key the control does not handle is inserted at the caret.</summary>
    public static string Type(TextBox box, string keys)
    {
        foreach (char ch in keys)
        {
            KeyPressEventArgs e = new KeyPressEventArgs(ch);
            Raise(box, "OnKeyPress", e);
            if (!e.Handled)
                box.SelectedText = ch.ToString();
        }
        return box.Text;
    }

    /// <summary>A left button press as the control's window receives it.</summary>
    public static void MouseDown(Control control)
    {
        Message m = Message.Create(control.Handle, 0x0201, IntPtr.Zero, (IntPtr)((5 << 16) | 5));
        control.GetType().GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { m });
        Application.DoEvents();
    }

    public static void KeyDown(Control control, Keys keys)
    {
        Raise(control, "OnKeyDown", new KeyEventArgs(keys));
    }

    public static void KeyUp(Control control, Keys keys)
    {
        Raise(control, "OnKeyUp", new KeyEventArgs(keys));
    }

    public static void DoubleClick(Control control)
    {
        Raise(control, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0));
    }

    public static void NodeClick(TreeView tree, TreeNode node)
    {
        Raise(tree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, node.Bounds.Left + 2, node.Bounds.Top + 2));
    }

    public static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
    {
        foreach (Control c in parent.Controls)
        {
            T t = c as T;
            if (t != null && (match == null || match(t))) return t;
            T inner = Find(c, match);
            if (inner != null) return inner;
        }
        return null;
    }

    public static void Click(Control parent, string buttonText)
    {
        Find<Button>(parent, b => b.Text == buttonText).PerformClick();
        Application.DoEvents();
    }

    /// <summary>Runs action while closing every form that isDialog matches as it opens; returns how many were closed.</summary>
    public static int ClosingDialogs(Func<Form, bool> isDialog, Action action)
    {
        // A form still open at the next tick (its close not yet done) is counted once.
        HashSet<Form> closed = new HashSet<Form>();
        Timer timer = new Timer { Interval = 200 };
        timer.Tick += delegate
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(isDialog).ToList())
            {
                f.Close();
                closed.Add(f);
            }
        };
        timer.Start();
        try { action(); }
        finally { timer.Stop(); timer.Dispose(); }
        return closed.Count;
    }
}
