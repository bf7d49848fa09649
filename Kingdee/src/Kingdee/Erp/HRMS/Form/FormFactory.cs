using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.Form
{
    /// <summary>
    /// 建立与读取表单：上传的HTML文件的 body 存为一个容器项（item1），其中的文本框、多行文本和下拉列表各为一个输入控件，
    /// 其间的HTML各为一个文本项，依次命名 item2、item3 ……（ProcessUpgrade 按此取最大的序号）
    /// </summary>
    public class FormFactory
    {
        private static readonly FormFactory s_instance = new FormFactory();
        private static readonly Regex s_body = new Regex(@"<body\b[^>]*>(.*)</body>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex s_control = new Regex(@"<input\b[^>]*>|<textarea\b[^>]*>(.*?)</textarea>|<select\b[^>]*>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex s_formTag = new Regex(@"</?form\b[^>]*>", RegexOptions.IgnoreCase);

        private FormFactory()
        {
        }

        public static FormFactory Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// 按ID取表单；不存在时为 null
        /// </summary>
        public Form GetForm(Guid id)
        {
            DataTable dt;
            DbUtils.RunSelectCommand("SELECT ID, Name, Description, Layout FROM Frm_Forms WHERE ID = ?", out dt, DbUtils.MakeGuidInParam("ID", id));
            return dt.Rows.Count == 0 ? null : new Form(dt.Rows[0]);
        }

        /// <summary>
        /// 由HTML文件建立表单，返回新表单
        /// </summary>
        public Form CreateForm(TextReader reader, string name, string description, string layout)
        {
            string html = reader.ReadToEnd();
            Match body = s_body.Match(html);
            if (body.Success)
            {
                html = body.Groups[1].Value;
            }
            //表单显示在页面的 form 中，上传文件自己的 form 标记去掉
            html = s_formTag.Replace(html, string.Empty);

            Guid formId = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO Frm_Forms (ID, Name, Description, Layout) VALUES (?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", formId), DbUtils.MakeNVarCharInParam("Name", name, 100),
                DbUtils.MakeNVarCharInParam("Description", description, 500), DbUtils.MakeTextInParam("Layout", layout));

            int sequence = 1;
            Guid rootId = Guid.NewGuid();
            InsertItem(rootId, formId, FormItemType.CONTAINERID, Guid.Empty, sequence);
            DbUtils.RunCommand("INSERT INTO Frm_HtmlControls (Id, Disabled, Style, TagName) VALUES (?, 0, NULL, 'div')",
                DbUtils.MakeGuidInParam("Id", rootId));

            int start = 0;
            foreach (Match m in s_control.Matches(html))
            {
                string tag = m.Value;
                string tagName = tag.Substring(1, tag.IndexOfAny(new char[] { ' ', '>', '\t', '\r', '\n', '/' }, 1) - 1).ToLower();
                string inputType = tagName == "input" ? Attribute(tag, "type").ToLower() : tagName;
                if (inputType.Length == 0)
                {
                    inputType = "text";
                }
                //按钮、复选框等不是表单项，留在文本中
                if (inputType != "text" && inputType != "textarea" && inputType != "select")
                {
                    continue;
                }
                if (m.Index > start)
                {
                    sequence++;
                    InsertLiteral(formId, rootId, sequence, html.Substring(start, m.Index - start));
                }
                start = m.Index + m.Length;

                sequence++;
                Guid itemId = Guid.NewGuid();
                string inputValue;
                if (tagName == "input")
                {
                    InsertItem(itemId, formId, FormItemType.INPUTTEXTID, rootId, sequence);
                    inputValue = Attribute(tag, "value");
                    int maxLength, size;
                    DbUtils.RunCommand("INSERT INTO Frm_HtmlInputTexts (Id, MaxLength, ControlSize, InputValue) VALUES (?, ?, ?, ?)",
                        DbUtils.MakeGuidInParam("Id", itemId),
                        int.TryParse(Attribute(tag, "maxlength"), out maxLength) ? DbUtils.MakeInt32InParam("MaxLength", maxLength) : DbUtils.MakeInt32InParam("MaxLength"),
                        int.TryParse(Attribute(tag, "size"), out size) ? DbUtils.MakeInt32InParam("ControlSize", size) : DbUtils.MakeInt32InParam("ControlSize"),
                        DbUtils.MakeTextInParam("InputValue", inputValue));
                }
                else
                {
                    InsertItem(itemId, formId, tagName == "textarea" ? FormItemType.INPUTAREAID : FormItemType.SELECTCONTROLID, rootId, sequence);
                    inputValue = tagName == "textarea" ? m.Groups[1].Value : m.Groups[2].Value;
                }
                DbUtils.RunCommand("INSERT INTO Frm_HtmlControls (Id, Disabled, Style, TagName) VALUES (?, ?, ?, ?)",
                    DbUtils.MakeGuidInParam("Id", itemId), DbUtils.MakeInt32InParam("Disabled", Regex.IsMatch(tag, @"\sdisabled\b", RegexOptions.IgnoreCase) ? 1 : 0),
                    DbUtils.MakeNVarCharInParam("Style", Attribute(tag, "style"), 500), DbUtils.MakeNVarCharInParam("TagName", tagName, 50));
                DbUtils.RunCommand("INSERT INTO Frm_HtmlInputControls (Id, InputType, InputValue, InputName) VALUES (?, ?, ?, ?)",
                    DbUtils.MakeGuidInParam("Id", itemId), DbUtils.MakeNVarCharInParam("InputType", inputType, 50),
                    DbUtils.MakeTextInParam("InputValue", inputValue), DbUtils.MakeNVarCharInParam("InputName", Attribute(tag, "name"), 100));
            }
            if (html.Length > start)
            {
                sequence++;
                InsertLiteral(formId, rootId, sequence, html.Substring(start));
            }
            return GetForm(formId);
        }

        private static void InsertItem(Guid id, Guid formId, FormItemType type, Guid parentId, int sequence)
        {
            DbUtils.RunCommand("INSERT INTO Frm_FormItems (Id, FormId, Type_, ParentId, Sequence, Name, Layout, Description) VALUES (?, ?, ?, ?, ?, ?, '', '')",
                DbUtils.MakeGuidInParam("Id", id), DbUtils.MakeGuidInParam("FormId", formId), DbUtils.MakeInt32InParam("Type_", (int)type),
                DbUtils.MakeGuidInParam("ParentId", parentId),
                DbUtils.MakeInt32InParam("Sequence", sequence), DbUtils.MakeNVarCharInParam("Name", "item" + sequence, 50));
        }

        private static void InsertLiteral(Guid formId, Guid parentId, int sequence, string text)
        {
            Guid id = Guid.NewGuid();
            InsertItem(id, formId, FormItemType.LITERALID, parentId, sequence);
            DbUtils.RunCommand("INSERT INTO Frm_Literals (Id, Text) VALUES (?, ?)", DbUtils.MakeGuidInParam("Id", id), DbUtils.MakeTextInParam("Text", text));
        }

        /// <summary>
        /// 标记中某属性的值；没有时为空串
        /// </summary>
        private static string Attribute(string tag, string name)
        {
            Match m = Regex.Match(tag.Substring(0, tag.IndexOf('>') + 1), @"\s" + name + @"\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase);
            return m.Success ? System.Web.HttpUtility.HtmlDecode(m.Groups[1].Value + m.Groups[2].Value + m.Groups[3].Value) : string.Empty;
        }
    }
}
