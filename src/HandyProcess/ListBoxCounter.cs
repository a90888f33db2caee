/*
 * Shows live counters as square cards in a horizontally laid out DSkin list box. Each card is one
 * DuiBaseControl. Its Tag and Name hold a caller-chosen key. It stacks a large title, coloured
 * caption strips, and value labels whose Tag strings act as lookup keys. Each Add method builds
 * one card and each matching Set method finds a card by key and rewrites its value labels. Both
 * run their work through Invoke, so worker threads can call them. The three mouse handlers share
 * SelectTag, so one clicked card stays highlighted while hover effects apply only to the other
 * cards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DSkin.DirectUI;

namespace HandyProcess
{
    /// <summary>
    /// Wraps an existing list box supplied by the caller; every card it creates is added to that
    /// box, and every lookup searches that box's Items.
    /// </summary>
    public class ListBoxCounter
    {
        /// <summary>
        /// Reassigned in the constructor to the caller's list box, so all later Invoke calls and
        /// item searches target that control.
        /// </summary>
        private readonly DSkin.Controls.DSkinListBox dListBox = new DSkin.Controls.DSkinListBox();
        /// <summary>
        /// Tag string of the card clicked last; the hover handlers compare against it so they never
        /// repaint the selected card's background.
        /// </summary>
        private string SelectTag = "";
        /// <summary>
        /// Styles the scroll bar arrows in translucent black, with alpha 50 normal, 100 hover and
        /// 80 pressed out of 255.
        /// </summary>
        public ListBoxCounter(DSkin.Controls.DSkinListBox dSkListBox)
        {
            dListBox = dSkListBox;
            dListBox.InnerScrollBar.ArrowNormalColor = Color.FromArgb(50, 0, 0, 0);
            dListBox.InnerScrollBar.ArrowHoverColor = Color.FromArgb(100, 0, 0, 0);
            dListBox.InnerScrollBar.ArrowPressColor = Color.FromArgb(80, 0, 0, 0);
            dListBox.InnerScrollBar.Fillet = true;
            // Horizontal orientation lays the cards side by side, so a row of counters scrolls
            // sideways rather than stacking.
            dListBox.Orientation = Orientation.Horizontal;
            
        }
        /// <summary>
        /// Builds a card with one title, two caption strips and two value labels tagged "total" and
        /// "current", both starting at "0". The caption texts default to the given strings but
        /// callers may pass their own. Add must run before SetCaseItems for the same key, because
        /// Set only updates existing cards. It does not check for an existing card with the same
        /// key.
        /// </summary>
        public void AddCaseItems(string key, string name, string totalName = "每箱产品数量：" , string currentName = "当前箱中盒数：")
        {
            // Invoke runs the whole build on the list box's UI thread and returns only when it is
            // done, so a SetCaseItems call made next from the same thread will find the new card.
            dListBox.Invoke(new Action(() => {


                // Card size is taken from the list box height at this moment, 40 px less on each
                // side. For example, height 300 gives a 260x260 card, and the 15 px margin on
                // every side makes it take 290 px. Resizing the box later does not resize existing
                // cards.
                DSkin.DirectUI.DuiBaseControl ctrlMain = new DSkin.DirectUI.DuiBaseControl
                {
                    BackColor = Color.Transparent,
                    Size = new Size(dListBox.Height - 40, dListBox.Height - 40),
                    Margin = new Padding(15),
                };
                // These handlers give every card click selection and hover highlighting; they key
                // off the card's Tag, which is set further down before the card is added.
                ctrlMain.MouseUp += ItemsMouseUp;
                ctrlMain.MouseEnter += DSkinBaseControlMouseEnter;
                ctrlMain.MouseLeave += DSkinBaseControlMouseLeave;

                // Title band from y 0 to 50, as wide as the card. Its empty Tag keeps it from
                // matching any value-label search in SetCaseItems.
                DSkin.DirectUI.DuiLabel nameLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "",
                    Text = name,
                    AutoSize = false,
                    Location = new Point(0, 0),
                    Size = new Size(ctrlMain.Width, 50),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 24F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleCenter,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(nameLabel);


                // Caption strips use a 150-alpha colour so the card background shows through, and
                // they are left-aligned, unlike the centred value labels.
                DSkin.DirectUI.DuiLabel totalNameLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "",
                    Text = totalName,
                    AutoSize = false,
                    Location = new Point(0, 50),
                    Size = new Size(ctrlMain.Width, 20),
                    BackColor = Color.FromArgb(150, Color.Yellow),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleLeft,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(totalNameLabel);



                // Value label found later by its Tag "total". It starts at "0" until SetCaseItems
                // writes a number.
                DSkin.DirectUI.DuiLabel totalLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "total",
                    Text = "0",
                    AutoSize = false,
                    Location = new Point(0, 70),
                    Size = new Size(ctrlMain.Width, 30),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleCenter,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(totalLabel);


                // Labels stack with no gaps: 0-50 title, 50-70 caption, 70-100 value, 100-120
                // caption, 120-200 value. The content is 200 px tall, so it fits fully only when
                // the card is at least 200 px, which means a list box height of 240 or more.
                DSkin.DirectUI.DuiLabel currentNameLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "",
                    Text = currentName,
                    AutoSize = false,
                    Location = new Point(0, 100),
                    Size = new Size(ctrlMain.Width, 20),
                    BackColor = Color.FromArgb(150, Color.Green),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleLeft,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(currentNameLabel);


                // The "current" value gets the largest font, 48 pt, and the tallest band, 80 px,
                // filling rows 120 to 200.
                DSkin.DirectUI.DuiLabel currentLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "current",
                    Text = "0",
                    AutoSize = false,
                    Location = new Point(0, 120),
                    Size = new Size(ctrlMain.Width, 80),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 48F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleCenter,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(currentLabel);


                // Tag is what every Set method and the mouse handlers match on. Name holds the
                // same key.
                ctrlMain.Tag = key;
                ctrlMain.Name = key;
                ctrlMain.Borders.AllColor = Color.Gray;
                // Adding to Items puts the card at the end of the horizontal row.
                dListBox.Items.Add(ctrlMain);
            }));
        }
        /// <summary>
        /// Writes both numbers as plain integer text into the card whose Tag equals key. If no card
        /// matches, nothing happens. If a card lacks a tagged label, that label is skipped.
        /// </summary>
        public void SetCaseItems(string key, int total, int current)
        {
            dListBox.Invoke(new Action(() => {
                // Compares the Tag's string form with key exactly and case-sensitively. Cards from
                // any Add method are searched, so keys must be unique across all card kinds.
                var item = dListBox.Items.Find(x => x.Tag.ToString() == key);
                if (item != null)
                {
                    // Searches only this card's own child labels, so "total" labels on other cards
                    // are never touched.
                    var totalLabel = (DSkin.DirectUI.DuiLabel)item.Controls.Find(y => y.Tag.ToString() == "total");
                    if (totalLabel != null)
                    {
                        totalLabel.Text = total.ToString();
                    }

                    // The same "current" tag appears on bind cards, so SetCaseItems on a bind
                    // card's key would write its current value too.
                    var currentLabel = (DSkin.DirectUI.DuiLabel)item.Controls.Find(y => y.Tag.ToString() == "current");
                    if (currentLabel != null)
                    {
                        currentLabel.Text = current.ToString();
                    }
                }
            }));
        }

        /// <summary>
        /// Same card shape as AddCaseItems but with three caption-and-value pairs tagged "total",
        /// "success" and "failure". Every value band is 30 px, and the stack again ends at y 200.
        /// </summary>
        public void AddScanItems(string key, string name, string totalName = "总数量：", string successName = "成功数量：", string failureName = "失败数量：")
        {
            dListBox.Invoke(new Action(() => {


                // Identical sizing rule as the case card: list box height minus 40, fixed at
                // creation.
                DSkin.DirectUI.DuiBaseControl ctrlMain = new DSkin.DirectUI.DuiBaseControl
                {
                    BackColor = Color.Transparent,
                    Size = new Size(dListBox.Height - 40, dListBox.Height - 40),
                    Margin = new Padding(15),
                };
                ctrlMain.MouseUp += ItemsMouseUp;
                ctrlMain.MouseEnter += DSkinBaseControlMouseEnter;
                ctrlMain.MouseLeave += DSkinBaseControlMouseLeave;

                DSkin.DirectUI.DuiLabel nameLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "",
                    Text = name,
                    AutoSize = false,
                    Location = new Point(0, 0),
                    Size = new Size(ctrlMain.Width, 50),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 24F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleCenter,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(nameLabel);


                DSkin.DirectUI.DuiLabel totalNameLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "",
                    Text = totalName,
                    AutoSize = false,
                    Location = new Point(0, 50),
                    Size = new Size(ctrlMain.Width, 20),
                    BackColor = Color.FromArgb(150, Color.Yellow),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleLeft,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(totalNameLabel);



                // Rows for the scan card: 70-100 total, 120-150 success, 170-200 failure. Each
                // sits under its 20 px caption strip.
                DSkin.DirectUI.DuiLabel totalLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "total",
                    Text = "0",
                    AutoSize = false,
                    Location = new Point(0, 70),
                    Size = new Size(ctrlMain.Width, 30),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleCenter,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(totalLabel);


                // Caption colours go yellow, then green, then red. They are translucent because of
                // the 150 alpha.
                DSkin.DirectUI.DuiLabel successNameLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "",
                    Text = successName,
                    AutoSize = false,
                    Location = new Point(0, 100),
                    Size = new Size(ctrlMain.Width, 20),
                    BackColor = Color.FromArgb(150, Color.Green),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleLeft,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(successNameLabel);


                DSkin.DirectUI.DuiLabel successLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "success",
                    Text = "0",
                    AutoSize = false,
                    Location = new Point(0, 120),
                    Size = new Size(ctrlMain.Width, 30),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleCenter,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(successLabel);


                DSkin.DirectUI.DuiLabel failureNameLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "",
                    Text = failureName,
                    AutoSize = false,
                    Location = new Point(0, 150),
                    Size = new Size(ctrlMain.Width, 20),
                    BackColor = Color.FromArgb(150, Color.Red),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleLeft,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(failureNameLabel);


                // Last value row. Its Tag "failure" is what SetScanItems searches for.
                DSkin.DirectUI.DuiLabel failureLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "failure",
                    Text = "0",
                    AutoSize = false,
                    Location = new Point(0, 170),
                    Size = new Size(ctrlMain.Width, 30),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleCenter,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(failureLabel);


                // Key is assigned after the labels are built but before the card joins the list,
                // so the card is never in Items without its Tag.
                ctrlMain.Tag = key;
                ctrlMain.Name = key;
                ctrlMain.Borders.AllColor = Color.Gray;
                dListBox.Items.Add(ctrlMain);
            }));
        }
        /// <summary>
        /// Updates the three scan counters on the card with this key. Unknown keys are ignored, and
        /// each label is written independently if found.
        /// </summary>
        public void SetScanItems(string key, int total, int success, int failure)
        {
            dListBox.Invoke(new Action(() => {
                // Same exact, case-sensitive Tag match as in SetCaseItems.
                var item = dListBox.Items.Find(x => x.Tag.ToString() == key);
                if (item != null)
                {
                    var totalLabel = (DSkin.DirectUI.DuiLabel)item.Controls.Find(y => y.Tag.ToString() == "total");
                    if (totalLabel != null)
                    {
                        totalLabel.Text = total.ToString();
                    }

                    // The success and failure labels exist only on scan cards, so calling this on
                    // another card kind updates only its "total" label, if it has one.
                    var successLabel = (DSkin.DirectUI.DuiLabel)item.Controls.Find(y => y.Tag.ToString() == "success");
                    if (successLabel != null)
                    {
                        successLabel.Text = success.ToString();
                    }

                    var failureLabel = (DSkin.DirectUI.DuiLabel)item.Controls.Find(y => y.Tag.ToString() == "failure");
                    if (failureLabel != null)
                    {
                        failureLabel.Text = failure.ToString();
                    }
                }
            }));
        }


        /// <summary>
        /// Card with three counters tagged "sub", "parent" and "current". Its caption strips use
        /// one shared colour instead of the per-row colours of the other cards.
        /// </summary>
        public void AddBindItems(string key, string name, string subName = "盒码数量：", string parentName = "箱码数量：", string currentName = "当前盒码数量：")
        {
            dListBox.Invoke(new Action(() => {


                DSkin.DirectUI.DuiBaseControl ctrlMain = new DSkin.DirectUI.DuiBaseControl
                {
                    BackColor = Color.Transparent,
                    Size = new Size(dListBox.Height - 40, dListBox.Height - 40),
                    Margin = new Padding(15),
                };
                ctrlMain.MouseUp += ItemsMouseUp;
                ctrlMain.MouseEnter += DSkinBaseControlMouseEnter;
                ctrlMain.MouseLeave += DSkinBaseControlMouseLeave;

                DSkin.DirectUI.DuiLabel nameLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "",
                    Text = name,
                    AutoSize = false,
                    Location = new Point(0, 0),
                    Size = new Size(ctrlMain.Width, 50),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 24F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleCenter,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(nameLabel);


                // Color.FromArgb with three arguments yields an opaque colour, so these strips are
                // solid, unlike the 150-alpha strips on the other card kinds.
                DSkin.DirectUI.DuiLabel subNameLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "",
                    Text = subName,
                    AutoSize = false,
                    Location = new Point(0, 50),
                    Size = new Size(ctrlMain.Width, 20),
                    BackColor = Color.FromArgb(51, 163, 220),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleLeft,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(subNameLabel);



                // Value tagged "sub", rows 70-100, written by SetBindItems.
                DSkin.DirectUI.DuiLabel subLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "sub",
                    Text = "0",
                    AutoSize = false,
                    Location = new Point(0, 70),
                    Size = new Size(ctrlMain.Width, 30),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleCenter,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(subLabel);


                DSkin.DirectUI.DuiLabel parentNameLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "",
                    Text = parentName,
                    AutoSize = false,
                    Location = new Point(0, 100),
                    Size = new Size(ctrlMain.Width, 20),
                    BackColor = Color.FromArgb(51, 163, 220),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleLeft,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(parentNameLabel);


                // Value tagged "parent", rows 120-150.
                DSkin.DirectUI.DuiLabel parentLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "parent",
                    Text = "0",
                    AutoSize = false,
                    Location = new Point(0, 120),
                    Size = new Size(ctrlMain.Width, 30),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleCenter,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(parentLabel);


                DSkin.DirectUI.DuiLabel currentNameLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "",
                    Text = currentName,
                    AutoSize = false,
                    Location = new Point(0, 150),
                    Size = new Size(ctrlMain.Width, 20),
                    BackColor = Color.FromArgb(51, 163, 220),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleLeft,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(currentNameLabel);


                // Here "current" is a 30 px, 16 pt row at 170-200, not the large 48 pt band used
                // by the case card with the same tag.
                DSkin.DirectUI.DuiLabel currentLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "current",
                    Text = "0",
                    AutoSize = false,
                    Location = new Point(0, 170),
                    Size = new Size(ctrlMain.Width, 30),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleCenter,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(currentLabel);


                // Tag and Name both hold the key. Lookups use Tag only.
                ctrlMain.Tag = key;
                ctrlMain.Name = key;
                ctrlMain.Borders.AllColor = Color.Gray;
                dListBox.Items.Add(ctrlMain);
            }));
        }
        /// <summary>
        /// Writes the three bind counters into the card tagged key. Each missing label or an
        /// unknown key is silently skipped.
        /// </summary>
        public void SetBindItems(string key, int sub, int parent, int current)
        {
            dListBox.Invoke(new Action(() => {
                // Linear search over all cards in the list box on every call.
                var item = dListBox.Items.Find(x => x.Tag.ToString() == key);
                if (item != null)
                {
                    // Only bind cards carry a "sub" label.
                    var subLabel = (DSkin.DirectUI.DuiLabel)item.Controls.Find(y => y.Tag.ToString() == "sub");
                    if (subLabel != null)
                    {
                        subLabel.Text = sub.ToString();
                    }

                    var parentLabel = (DSkin.DirectUI.DuiLabel)item.Controls.Find(y => y.Tag.ToString() == "parent");
                    if (parentLabel != null)
                    {
                        parentLabel.Text = parent.ToString();
                    }

                    var currentLabel = (DSkin.DirectUI.DuiLabel)item.Controls.Find(y => y.Tag.ToString() == "current");
                    if (currentLabel != null)
                    {
                        currentLabel.Text = current.ToString();
                    }
                }
            }));
        }



        /// <summary>
        /// Card with "total", "usable" and "used" counters. The layout matches the scan card, with
        /// 30 px value rows at 70, 120 and 170 under 20 px captions.
        /// </summary>
        public void AddPrintItems(string key, string name, string totalName = "码包总数量：" , string usableName = "码包可用数量：", string usedName = "码包已用数量：")
        {
            dListBox.Invoke(new Action(() => {


                DSkin.DirectUI.DuiBaseControl ctrlMain = new DSkin.DirectUI.DuiBaseControl
                {
                    BackColor = Color.Transparent,
                    Size = new Size(dListBox.Height - 40, dListBox.Height - 40),
                    Margin = new Padding(15),
                };
                ctrlMain.MouseUp += ItemsMouseUp;
                ctrlMain.MouseEnter += DSkinBaseControlMouseEnter;
                ctrlMain.MouseLeave += DSkinBaseControlMouseLeave;

                DSkin.DirectUI.DuiLabel nameLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "",
                    Text = name,
                    AutoSize = false,
                    Location = new Point(0, 0),
                    Size = new Size(ctrlMain.Width, 50),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 24F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleCenter,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(nameLabel);


                // Caption colours run steel blue, dark green, then red, each at 150 alpha.
                DSkin.DirectUI.DuiLabel totalNameLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "",
                    Text = totalName,
                    AutoSize = false,
                    Location = new Point(0, 50),
                    Size = new Size(ctrlMain.Width, 20),
                    BackColor = Color.FromArgb(150, Color.SteelBlue),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleLeft,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(totalNameLabel);



                // "total" tag is shared with case and scan cards, so the same key on two kinds
                // would make SetPrintItems and the others collide.
                DSkin.DirectUI.DuiLabel totalLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "total",
                    Text = "0",
                    AutoSize = false,
                    Location = new Point(0, 70),
                    Size = new Size(ctrlMain.Width, 30),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleCenter,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(totalLabel);


                DSkin.DirectUI.DuiLabel usableNameLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "",
                    Text = usableName,
                    AutoSize = false,
                    Location = new Point(0, 100),
                    Size = new Size(ctrlMain.Width, 20),
                    BackColor = Color.FromArgb(150, Color.DarkGreen),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleLeft,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(usableNameLabel);


                // Value tagged "usable", rows 120-150.
                DSkin.DirectUI.DuiLabel usableLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "usable",
                    Text = "0",
                    AutoSize = false,
                    Location = new Point(0, 120),
                    Size = new Size(ctrlMain.Width, 30),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleCenter,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(usableLabel);


                DSkin.DirectUI.DuiLabel usedNameLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "",
                    Text = usedName,
                    AutoSize = false,
                    Location = new Point(0, 150),
                    Size = new Size(ctrlMain.Width, 20),
                    BackColor = Color.FromArgb(150, Color.Red),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleLeft,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(usedNameLabel);


                // Value tagged "used", rows 170-200, ending the 200 px stack.
                DSkin.DirectUI.DuiLabel usedLabel = new DSkin.DirectUI.DuiLabel
                {
                    Tag = "used",
                    Text = "0",
                    AutoSize = false,
                    Location = new Point(0, 170),
                    Size = new Size(ctrlMain.Width, 30),
                    ForeColor = Color.Black,
                    Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Point, 134),
                    TextAlign = ContentAlignment.MiddleCenter,
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit
                };
                ctrlMain.Controls.Add(usedLabel);


                // After this the card is findable by key from SetPrintItems and the mouse
                // handlers.
                ctrlMain.Tag = key;
                ctrlMain.Name = key;
                ctrlMain.Borders.AllColor = Color.Gray;
                dListBox.Items.Add(ctrlMain);
            }));
        }
        /// <summary>
        /// Updates the three print counters on the card with this key. Values are written with
        /// int.ToString, so a negative count shows with a minus sign.
        /// </summary>
        public void SetPrintItems(string key, int total, int usable, int used)
        {
            dListBox.Invoke(new Action(() => {
                // Runs inside Invoke, so the Items search and label writes happen on the UI
                // thread.
                var item = dListBox.Items.Find(x => x.Tag.ToString() == key);
                if (item != null)
                {
                    var totalLabel = (DSkin.DirectUI.DuiLabel)item.Controls.Find(y => y.Tag.ToString() == "total");
                    if (totalLabel != null)
                    {
                        totalLabel.Text = total.ToString();
                    }

                    // Absent on non-print cards, so the null check leaves those cards unchanged
                    // here.
                    var usableLabel = (DSkin.DirectUI.DuiLabel)item.Controls.Find(y => y.Tag.ToString() == "usable");
                    if (usableLabel != null)
                    {
                        usableLabel.Text = usable.ToString();
                    }

                    var usedLabel = (DSkin.DirectUI.DuiLabel)item.Controls.Find(y => y.Tag.ToString() == "used");
                    if (usedLabel != null)
                    {
                        usedLabel.Text = used.ToString();
                    }
                }
            }));
        }


        /// <summary>
        /// Works on the border colour, making it transparent, whereas DSkinBaseControlMouseLeave
        /// changes the background.
        /// </summary>
        private void HighlightMouseLeave(object sender, EventArgs e)
        {
            ((DSkin.DirectUI.DuiBaseControl)sender).Borders.AllColor = Color.Transparent;
        }   //滑过--结束
        /// <summary>
        /// Sets a faint 40-alpha black border on the control that raised the event.
        /// </summary>
        private void HighlightMouseEnter(object sender, EventArgs e)
        {
            ((DSkin.DirectUI.DuiBaseControl)sender).Borders.AllColor = Color.FromArgb(40, Color.Black);
        }//滑过--开始
        /// <summary>
        /// Moves the selection to the clicked card. First it clears the previous selection's
        /// background, then it records the new Tag, then it paints the new card 200-alpha white.
        /// Clicking the already selected card clears it and repaints it at once, so it stays
        /// selected.
        /// </summary>
        private void ItemsMouseUp(object sender, MouseEventArgs e)
        {
            // Finds the previous selection by its stored Tag. If that card is not in the list,
            // nothing is cleared.
            var selectedItem = dListBox.Items.Find(x => x.Tag.ToString() == SelectTag);
            if (selectedItem != null)
            {
                selectedItem.BackColor = Color.Transparent;
            }
            // Must be stored before the pointer leaves, so DSkinBaseControlMouseLeave sees this
            // card as selected and does not reset its background.
            SelectTag = ((DSkin.DirectUI.DuiBaseControl)sender).Tag.ToString();
            ((DSkin.DirectUI.DuiBaseControl)sender).BackColor = Color.FromArgb(200, 255, 255, 255);
        }//单击
        /// <summary>
        /// Hover highlight: a 100-alpha white background, lighter than the 200-alpha selection
        /// colour.
        /// </summary>
        private void DSkinBaseControlMouseEnter(object sender, EventArgs e)
        {
            // Skipping the selected card keeps its stronger selection background from being
            // replaced by the hover shade.
            if (SelectTag != ((DSkin.DirectUI.DuiBaseControl)sender).Tag.ToString())
            {
                ((DSkin.DirectUI.DuiBaseControl)sender).BackColor = Color.FromArgb(100, 255, 255, 255);
            }
        }
        /// <summary>
        /// Resets the hover background to transparent when the pointer leaves.
        /// </summary>
        private void DSkinBaseControlMouseLeave(object sender, EventArgs e)
        {
            // Same guard as on enter, so leaving the selected card keeps its selection colour.
            if (SelectTag != ((DSkin.DirectUI.DuiBaseControl)sender).Tag.ToString())
            {
                ((DSkin.DirectUI.DuiBaseControl)sender).BackColor = Color.Transparent;
            }
        }
    }
}
