using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace UltraRDP
{
    /// <summary>
    /// Class of our own tab control to run it in the non-default mode.
    /// OnDrawItem renders graphical objects to represent server "process".
    /// </summary>
    public class UltraRDPTabControl : TabControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UltraRDPTabControl()
        {
            
        }

        /// <summary>
        /// Virtual method override - handles mouse leave events.
        /// </summary>
        /// <param name="e">Event agruments.</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            Point pt = Cursor.Position; // get position of the mouse
            pt = PointToClient(pt); // convert to client!
            pt.Y -= 3; // fix Y
            UltraRDPTabPage aTab = GetTabPageByTab(pt); // find out wherther mouse cursor was out of the tab area
            if (aTab != null && aTab == SelectedTab) // mouse cursor was out of the tab area but we need to keep focus on tab control's workspace while dragging
            {
                aTab.Controls[0].Focus(); // put focus onto this tab control's workspace (RDP frame)
            }
        }

        /// <summary>
        /// Virtual method override - handles all left-click events.
        /// </summary>
        /// <param name="e">Event agruments.</param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            RectangleF rec = SelectedIndex < 0 ? RectangleF.Empty : GetTabRect(SelectedIndex); // calculate precise bounds of the tab rectangle, if there is a tab
            rec = new RectangleF(rec.X + rec.Width - 17, 5, 13, 13); // new bounds of the tab together with close buttons layed out on the right hand
            Point pt = new Point(e.X, e.Y); // get click position
            if (rec.Contains(pt)) // if click within close button then close the tab
            {
                UltraRDPTabPage theTab = GetTabPageByTab(e.Location); // define the tab to close
                theTab.AutoTryConnecting = false;
                theTab.Disconnect(); // close the tab
            }
            base.OnMouseClick(e);
        }

        /// <summary>
        /// Virtual method override - handles double left click events.
        /// </summary>
        /// <param name="e">Event agruments.</param>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            UltraRDPTabPage theTab = GetTabPageByTab(e.Location); // define the tab to close
            if (theTab != null)
            {
                theTab.AutoTryConnecting = false;
                theTab.Disconnect(); // close the tab
            }
            base.OnMouseDoubleClick(e);
        }

        /// <summary>
        /// Virtual method override - draws tab as multi-purpose button. See braces for it's functionality.
        /// </summary>
        /// <param name="e">Event agruments.</param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            RectangleF RC = RectangleF.Empty;
            for (int CurrentTabIndex = 0; CurrentTabIndex < TabCount; CurrentTabIndex++)
            {
                string TabName = TabPages[CurrentTabIndex].Text;
                using (StringFormat format = new StringFormat())
                {
                    if (CurrentTabIndex != SelectedIndex)
                    {
                        RC = GetTabRect(CurrentTabIndex); // calculate precise bounds of the tab rectangle
                        using (Bitmap bm = new Bitmap(ResourceImages.closebw))
                        {
                            e.Graphics.DrawImage(bm, RC.X + RC.Width - 17, 5, 13, 13); // draw a close button on a particular tab even one is not selected
                        }
                        using (SolidBrush brush = new SolidBrush(TabPages[CurrentTabIndex].ForeColor))
                        {
                            e.Graphics.DrawString(TabName, Font, brush, RC.X + 5, 5, format); // draw the text of the tab
                        }
                    }
                    else
                    {
                        RC = GetTabRect(CurrentTabIndex); // calculate precise bounds of the tab rectangle
                        using (Bitmap bm = new Bitmap(ResourceImages.close))
                        {
                            e.Graphics.DrawImage(bm, RC.X + RC.Width - 15, 3, 13, 13); // draw a close button on selected tab only
                        }
                        using (SolidBrush brush = new SolidBrush(TabPages[CurrentTabIndex].ForeColor))
                        {
                            e.Graphics.DrawString(TabName, Font, brush, RC.X + 5, 3, format); // draw the text of the tab
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Virtual method override - handles tab dragging over events.
        /// </summary>
        /// <param name="e">Event agruments.</param>
        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            Point pt = new Point(e.X, e.Y);
            pt = PointToClient(pt);
            UltraRDPTabPage hoveredTab = GetTabPageByTab(pt);
            if (hoveredTab != null)
            {
                if (e.Data.GetDataPresent(typeof(UltraRDPTabPage)))
                {
                    e.Effect = DragDropEffects.Move;
                    UltraRDPTabPage draggedTab = (UltraRDPTabPage)e.Data.GetData(typeof(UltraRDPTabPage));
                    int draggedIndex = FindIndex(draggedTab);
                    int hoveredTabIndex = FindIndex(hoveredTab);

                    if (draggedIndex != hoveredTabIndex)
                    {
                        List<UltraRDPTabPage> temp = new List<UltraRDPTabPage>();
                        for (int n = 0; n < TabPages.Count; n++)
                        {
                            if (n != draggedIndex)
                                temp.Add((UltraRDPTabPage)TabPages[n]);
                        }
                        temp.Insert(hoveredTabIndex, draggedTab);
                        TabPages.Clear();
                        TabPages.AddRange(temp.ToArray());
                        SelectedTab = draggedTab;
                    }
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Virtual method override - handles all mouse event.
        /// </summary>
        /// <param name="e">Event agruments.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e); // raises MouseDown, which selects the tab under Mono
            Point pt = new Point(e.X, e.Y);
            UltraRDPTabPage hoveredTab = GetTabPageByTab(pt);
            if (hoveredTab != null)
            {
                this.DoDragDrop(hoveredTab, DragDropEffects.All);
            }
            switch (e.Button == MouseButtons.Left ? e.Clicks : 1) // only a left double click closes a tab
            { 
                case 1:
                    OnMouseClick(e);
                    break;
                case 2:
                    OnMouseDoubleClick(e);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Helper method.
        /// </summary>
        /// <param name="pt">Mouse location.</param>
        private UltraRDPTabPage GetTabPageByTab(Point pt)
        {
            UltraRDPTabPage TabPage = null;
            for (int i = 0; i < TabPages.Count; i++)
            {
                if(GetTabRect(i).Contains(pt))
                {
                    TabPage = (UltraRDPTabPage)TabPages[i];
                    break;
                }
            }
            return TabPage;
        }

        /// <summary>
        /// Helper method.
        /// </summary>
        /// <param name="page">Tab page to look for.</param>
        private int FindIndex(UltraRDPTabPage page)
        {
            for (int n = 0; n < TabPages.Count; n++)
            {
                if (TabPages[n] == page)
                    return n;
            }
            return -1;
        }
    }
}
