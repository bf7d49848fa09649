// 报表、选择与上传页面（AppraisalReport、PeriodEmpSelect、AccessoryUpload、ProcessUpgrade、RecruitReport 等 13 页）在提示信息前载入的公用脚本。
// 这些页面随后写出的提示（ShowMessage.ShowMsg、ShowMsgCloseWindow）是完整的 alert 脚本，页面与其代码不调用本文件中的任何函数，故本文件不定义函数。
