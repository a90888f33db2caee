/*
 * Exercises DataManager's public calls on DataManager.Instance, plus one instance built on a new
 * file in a temporary folder. Kinds maps product, team, user and dealer to four lambdas, so one
 * theory runs the same insert, update, select, delete and delete-all sequence for each kind;
 * Select gives a two-part string, or null when no row is found. Loads and Enter do the same for
 * the combo-filling calls, with three rows whose codes and names drive both the where filters and
 * the narrowing by typed text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace HandyProcess.Tests
{
    /// <summary> DataManager's public calls on data entered through them: rows by key, combos, a new file. </summary>
    public class DataManagerTests : FreshDatabase
    {
        /// <summary>
        /// Reads Instance anew on every use.
        /// </summary>
        private static DataManager Data => DataManager.Instance;

        /// <summary> Per kind: insert (list), select by key, update, delete by key, delete all; and how a row reads. </summary>
        private static readonly Dictionary<string, (Func<string, string, bool> Insert, Func<string, string> Select, Func<string, string, bool> Update, Func<string, bool> Delete)> Kinds =
            new Dictionary<string, (Func<string, string, bool>, Func<string, string>, Func<string, string, bool>, Func<string, bool>)>
            {
                // Each Insert wraps one model in a list; each Update writes a different second
                // field (20:1, s, 3, 王), so a select shows whether the update landed. For users
                // the key is Username, and the name argument goes into Password, which the select
                // reads back as stored.
                ["product"] = (
                    (id, name) => Data.Insert(new List<ProductModel> { new ProductModel { Id = id, Name = name, RelationPackages = "10:1" } }),
                    id => Data.SelectProduct(id) is ProductModel p ? p.Name + " " + p.RelationPackages : null,
                    (id, name) => Data.Update(new ProductModel { Id = id, Name = name, RelationPackages = "20:1" }),
                    id => Data.DeleteProduct(id)),
                ["team"] = (
                    (id, name) => Data.Insert(new List<WorkTeamModel> { new WorkTeamModel { Id = id, Name = name, Remarks = "r" } }),
                    id => Data.SelectWorkTeam(id) is WorkTeamModel t ? t.Name + " " + t.Remarks : null,
                    (id, name) => Data.Update(new WorkTeamModel { Id = id, Name = name, Remarks = "s" }),
                    id => Data.DeleteWorkTeam(id)),
                ["user"] = (
                    (id, name) => Data.Insert(new List<WorkUserModel> { new WorkUserModel { Username = id, Password = name, Authority = 1 } }),
                    id => Data.SelectWorkUser(id) is WorkUserModel u ? u.Password + " " + u.Authority : null,
                    (id, name) => Data.Update(new WorkUserModel { Username = id, Password = name, Authority = 3 }),
                    id => Data.DeleteWorkUser(id)),
                ["dealer"] = (
                    (id, name) => Data.Insert(new List<DealerModel> { new DealerModel { Id = id, Name = name, ContactPerson = "李" } }),
                    id => Data.SelectDealer(id) is DealerModel d ? d.Name + " " + d.ContactPerson : null,
                    (id, name) => Data.Update(new DealerModel { Id = id, Name = name, ContactPerson = "王" }),
                    id => Data.DeleteDealer(id)),
            };

        [Theory]
        [InlineData("product", "甲 10:1", "乙二 20:1")]
        [InlineData("team", "甲 r", "乙二 s")]
        [InlineData("user", "甲 1", "乙二 3")]
        [InlineData("dealer", "甲 李", "乙二 王")]
        public void RowsAreUpdatedAndDeletedByTheirKeyAndAllAtOnce(string kind, string first, string updated)
        {
            // Two keys are inserted so that updating and deleting K2 can be shown to leave K1
            // untouched.
            var k = Kinds[kind];
            Assert.True(k.Insert("K1", "甲"));
            Assert.True(k.Insert("K2", "乙"));

            Assert.True(k.Update("K2", "乙二"));
            Assert.Equal(first, k.Select("K1"));
            Assert.Equal(updated, k.Select("K2"));

            Assert.True(k.Delete("K2"));
            Assert.Null(k.Select("K2"));
            Assert.Equal(first, k.Select("K1"));
            // Deleting a key that is already gone must return false.
            Assert.False(k.Delete("K2"));

            // An empty key must return true and remove the remaining K1 row as well.
            Assert.True(k.Delete(""));
            Assert.Null(k.Select("K1"));
        }

        /// <summary>
        /// Each entry passes a where clause and a display mode through to the matching Load call.
        /// </summary>
        private static readonly Dictionary<string, Func<ComboBox, string, int, bool>> Loads = new Dictionary<string, Func<ComboBox, string, int, bool>>
        {
            ["product"] = (c, where, display) => Data.LoadProduct(c, where, display),
            ["team"] = (c, where, display) => Data.LoadWorkTeam(c, where, display),
            ["dealer"] = (c, where, display) => Data.LoadDealer(c, where, display),
        };

        /// <summary>
        /// The same three rows for every kind: P01 and P02 match "Id LIKE 'P%'", and only X03 is
        /// named 精糖.
        /// </summary>
        private static void Enter(string kind)
        {
            if (kind == "product")
                Data.Insert(new List<ProductModel> { new ProductModel { Id = "P01", Name = "精盐" }, new ProductModel { Id = "P02", Name = "白糖" }, new ProductModel { Id = "X03", Name = "精糖" } });
            else if (kind == "team")
                Data.Insert(new List<WorkTeamModel> { new WorkTeamModel { Id = "P01", Name = "精盐" }, new WorkTeamModel { Id = "P02", Name = "白糖" }, new WorkTeamModel { Id = "X03", Name = "精糖" } });
            else
                Data.Insert(new List<DealerModel> { new DealerModel { Id = "P01", Name = "精盐" }, new DealerModel { Id = "P02", Name = "白糖" }, new DealerModel { Id = "X03", Name = "精糖" } });
        }

        /// <summary>
        /// Display 1 lists "code name" and display 2 lists the name alone; an empty where lists all
        /// three rows.
        /// </summary>
        [Theory]
        [InlineData("product", "", 1, "P01 精盐|P02 白糖|X03 精糖")]
        [InlineData("team", "Id LIKE 'P%'", 2, "精盐|白糖")]
        [InlineData("dealer", "Name = '精糖'", 1, "X03 精糖")]
        public void LoadFillsAComboWithCodeAndNameOrNameAlone(string kind, string where, int display, string items)
        {
            Enter(kind);
            using (var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList })
            {
                // The stale "old" item must be gone after loading.
                combo.Items.Add("old");
                Assert.True(Loads[kind](combo, where, display));
                Assert.Equal(items, string.Join("|", combo.Items.Cast<object>()));
            }
        }

        /// <summary>
        /// Loaded with names alone, the combo must narrow on typed text by name or code and then
        /// list its matches as "code name", e.g. "精" gives P01 and X03, and "02" gives P02.
        /// </summary>
        [Theory]
        [InlineData("product")]
        [InlineData("team")]
        [InlineData("dealer")]
        public void TypingInAnEditableComboNarrowsItByCodeOrName(string kind)
        {
            Enter(kind);
            // The combo sits on a shown form, so it has a window handle when DroppedDown is read
            // and cleared.
            using (var form = new Form())
            {
                var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown };
                form.Controls.Add(combo);
                form.Show();
                Loads[kind](combo, "", 2);
                Assert.Equal("精盐|白糖|精糖", string.Join("|", combo.Items.Cast<object>()));

                foreach (var typed in new[] { "精", "02" })
                {
                    combo.Text = typed;
                    // Setting Text does not raise TextUpdate, so the protected OnTextUpdate is
                    // invoked by reflection to act as typing.
                    typeof(ComboBox).GetMethod("OnTextUpdate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(combo, new object[] { EventArgs.Empty });
                    Assert.Equal(typed == "精" ? "P01 精盐|X03 精糖" : "P02 白糖", string.Join("|", combo.Items.Cast<object>()));
                    Assert.Equal(typed, combo.Text);
                    Assert.True(combo.DroppedDown);
                    // Closing the drop-down between the two inputs lets the next check see it open
                    // again.
                    combo.DroppedDown = false;
                }
            }
        }

        [Fact]
        public void ANewFileGetsItsTablesAndTheSeededAdmin()
        {
            // A GUID in "N" format (32 hex digits, no dashes) gives each run its own folder, which
            // the finally block deletes with its contents.
            string path = Path.Combine(Path.GetTempPath(), "HandyProcess-" + Guid.NewGuid().ToString("N"), "WorkData.db");
            try
            {
                // Constructing on a missing path must create the file, seed admin/123456 as
                // Administrator, and create tables that read back empty.
                var data = new DataManager(path);

                Assert.True(File.Exists(path));
                Assert.True(data.LoginCheck("admin", "123456", out _));
                Assert.Equal(Enums.EMasterUserType.Administrator, data.Authority);
                Assert.Empty(data.DbManager.Select<ProductModel>());
                Assert.Empty(data.DbManager.Select<WorkTeamModel>("Id = 'T1'"));
                Assert.Null(data.SelectDealer("D1"));
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(path), true);
            }
        }
    }
}
