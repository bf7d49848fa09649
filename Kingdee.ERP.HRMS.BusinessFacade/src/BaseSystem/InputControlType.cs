namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	/// <summary>
	/// 字段的录入方式（HRMS_Fields.InputType）。
	/// </summary>
	/// <remarks>
	/// InputType 中存的是录入方式的名称（如 "DropDownList"、"F7"，大小写不论：F7Search、报表与 013 的控件都这样读），
	/// 所以这里的名称取自调用方（013 的控件与人事页面）所用的名称；各项的数值没有文件给出，是推断的，只在程序内部比较。
	/// </remarks>
	public enum InputControlType
	{
		TextBox = 0,
		TextArea,
		Textarea = TextArea,
		DropDownList,
		RadioButtonList,
		CheckBoxList,
		CheckedListBox,
		ListBox,
		CheckBox,
		RadioButton,
		OptionButton,
		Calendar,
		Password,
		PasswordBox,
		MemoBox,
		TextMemo,
		MultiLineEdit,
		MultiLineTextBox,
		RichTextBox,
		HtmlEditor,
		FileUpload,
		DisableEdit,
		ReferPickUp,
		F7,
		SelectOne,
		SelectMore,
		CheckMore,
		ListOne,
		ListMore
	}
}
