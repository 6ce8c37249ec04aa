/*
 * Fixed Chinese texts for the export wizard: its caption, warnings for an empty or malformed
 * server, user name, password or project path, connection results, exit and failure prompts, and
 * example server addresses for each version control system.
 */
namespace EvraRex.MarsOne.ExportHistory
{
    /// <summary>
    /// 导出向导的提示信息
    /// </summary>
    internal static class StringCollection
    {
        public const string Caption = "历史记录导出向导";
        public const string Export_ServerNull = "服务器地址不能为空";
        public const string Export_UserNameNull = "用户名不能为空";
        public const string Export_PassWordNull = "密码不能为空";
        public const string Export_ProjectNull = "项目路径不能为空";
        /// <summary>
        /// These three messages spell out the project path rules: it starts with $/, holds no
        /// backslash, and names a project after $/, as in $/TESTPROJECT1.
        /// </summary>
        public const string Exprot_ProjectName_1 = "项目路径必须以$/开头";
        public const string Exprot_ProjectName_2 = "项目路径不能包含“\\”";
        public const string Exprot_ProjectName_3 = "项目路径必须包含项目名称，如：$/TESTPROJECT1";
        public const string Export_CannotCon = "无法连接到版本控制系统，请检查服务器地址、用户名和密码";
        public const string Export_Test_1 = "连接成功";
        public const string Export_msg = "导出尚未完成，确定要退出导出向导吗？";
        public const string Export_msg2 = "获取上次导出的版本失败";
        public const string Export_Fail = "历史记录导出失败";
        /// <summary>
        /// The examples show the address form each system expects: an https URL for Subversion, an
        /// http URL on port 8080 for TFS, and a UNC path to srcsafe.ini for VSS.
        /// </summary>
        public const string Export_ex_svn = "如：https://TESTSERVER1/svn/test/";
        public const string Export_ex_tfs = "如：http://TESTSERVER1:8080/tfs/";
        public const string Export_ex_vss = "如：\\\\TESTSERVER1\\vss\\srcsafe.ini";
    }
}
