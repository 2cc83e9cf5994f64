/*
 * Value objects for the session calls: fetching a server-issued number, logging on, checking the
 * user, logging off and changing the password. They also define CommonResult and QueryResult, the
 * status types the other response objects embed. The number returned by GetNumResult is an int,
 * the type EncryptInterface.Encrpt takes, and its output is meant to go into the EncryptCode text
 * fields of LogonReqVO and CheckUserReqVO. As elsewhere, each field is stored as text, and typed
 * getters parse it through Tools.StrTo* on every read.
 */
using ToolsLibrary.util;

namespace HttpTrade.Zenvovel.MEBS.VO
{
    /// <summary>
    /// 应答结果：返回码、返回信息
    /// </summary>
    public class CommonResult
    {
        /// <summary>
        /// Both values are kept as text. RetCode is parsed to long on each read, so a code set as 0
        /// is stored as "0" and read back through Tools.StrToLong.
        /// </summary>
        private string retCode, retMessage;
        public long RetCode { get { return Tools.StrToLong(retCode); } set { retCode = value.ToString(); } }
        public string RetMessage { get { return retMessage; } set { retMessage = value; } }
    }
    /// <summary>
    /// 查询应答结果：返回码、返回信息、记录总数
    /// </summary>
    public class QueryResult
    {
        /// <summary>
        /// Adds TotalRecord to the status pair, parsed to long the same way as RetCode.
        /// </summary>
        private string retCode, retMessage, totalRecord;
        public long RetCode { get { return Tools.StrToLong(retCode); } set { retCode = value.ToString(); } }
        public string RetMessage { get { return retMessage; } set { retMessage = value; } }
        public long TotalRecord { get { return Tools.StrToLong(totalRecord); } set { totalRecord = value.ToString(); } }
    }
    /// <summary>
    /// 取随机数
    /// </summary>
    public class GetNumReqVO
    {
        /// <summary>
        /// Carries only a UserID. Unlike the other requests, it has no SessionID.
        /// </summary>
        private string userID;
        public string UserID { get { return userID; } set { userID = value; } }
    }
    public class GetNumRepVO
    {
        /// <summary>
        /// The result object is created with the response and exposed without a setter.
        /// </summary>
        private GetNumResult result = new GetNumResult();
        public GetNumResult Result { get { return result; } }
    }
    public class GetNumResult
    {
        private string number;
        /// <summary>
        /// The number is parsed with Tools.StrToInt. Example: 12345 passed to
        /// EncryptInterface.Encrpt gives (12345 * 7919 + 104729) % 1000003 = 97864784 % 1000003 =
        /// 864493.
        /// </summary>
        public int Number { get { return Tools.StrToInt(number); } set { number = value.ToString(); } }
    }
    /// <summary>
    /// 登录
    /// </summary>
    public class LogonReqVO
    {
        /// <summary>
        /// Every logon field is plain text with no conversion. Because Encrpt returns an int, the
        /// caller has to turn its result into a string before assigning EncryptCode.
        /// </summary>
        private string userID, password, registerWord, versionInfo, encryptCode;
        public string UserID { get { return userID; } set { userID = value; } }
        public string Password { get { return password; } set { password = value; } }
        public string RegisterWord { get { return registerWord; } set { registerWord = value; } }
        public string VersionInfo { get { return versionInfo; } set { versionInfo = value; } }
        public string EncryptCode { get { return encryptCode; } set { encryptCode = value; } }
    }
    public class LogonRepVO
    {
        private LogonResult result = new LogonResult();
        public LogonResult Result { get { return result; } }
    }
    public class LogonResult
    {
        /// <summary>
        /// Only RetCode (long) and ChgPWD, EnabledFlag, BtnOneType and BtnTwoType (short) are
        /// converted on read. Every other field, including RandomKey and LastTime, is returned
        /// exactly as received.
        /// </summary>
        private string retCode, retMessage, moduleID, lastIP, chgPWD, lastTime, randomKey, enabledFlag, dialogTitle, dialogMsg, openUrl, btnOneMessage, btnTwoMessage, btnOneType, btnTwoType;
        public long RetCode { get { return Tools.StrToLong(retCode); } set { retCode = value.ToString(); } }
        public string RetMessage { get { return retMessage; } set { retMessage = value; } }
        public string ModuleID { get { return moduleID; } set { moduleID = value; } }
        public string LastIP { get { return lastIP; } set { lastIP = value; } }
        public short ChgPWD { get { return Tools.StrToShort(chgPWD); } set { chgPWD = value.ToString(); } }
        public string LastTime { get { return lastTime; } set { lastTime = value; } }
        public string RandomKey { get { return randomKey; } set { randomKey = value; } }
        public short EnabledFlag { get { return Tools.StrToShort(enabledFlag); } set { enabledFlag = value.ToString(); } }
        public string DialogTitle { get { return dialogTitle; } set { dialogTitle = value; } }
        public string DialogMsg { get { return dialogMsg; } set { dialogMsg = value; } }
        public string OpenUrl { get { return openUrl; } set { openUrl = value; } }
        public string BtnOneMessage { get { return btnOneMessage; } set { btnOneMessage = value; } }
        public string BtnTwoMessage { get { return btnTwoMessage; } set { btnTwoMessage = value; } }
        public short BtnOneType { get { return Tools.StrToShort(btnOneType); } set { btnOneType = value.ToString(); } }
        public short BtnTwoType { get { return Tools.StrToShort(btnTwoType); } set { btnTwoType = value.ToString(); } }
    }
    /// <summary>
    /// 注销
    /// </summary>
    public class LogoffReqVO
    {
        /// <summary>
        /// Logging off sends the same UserID and SessionID pair as the query requests, and the
        /// response carries only a CommonResult.
        /// </summary>
        private string userID, sessionID;
        public string UserID { get { return userID; } set { userID = value; } }
        public long SessionID { get { return Tools.StrToLong(sessionID); } set { sessionID = value.ToString(); } }
    }
    public class LogoffRepVO
    {
        private CommonResult result = new CommonResult();
        public CommonResult Result { get { return result; } }
    }
    /// <summary>
    /// 校验用户
    /// </summary>
    public class CheckUserReqVO
    {
        /// <summary>
        /// Besides the session pair, this carries ModuleID, the same field LogonResult returns, and
        /// an EncryptCode text built the same way as for logon.
        /// </summary>
        private string userID, sessionID, moduleID, encryptCode;
        public string UserID { get { return userID; } set { userID = value; } }
        public long SessionID { get { return Tools.StrToLong(sessionID); } set { sessionID = value.ToString(); } }
        public string ModuleID { get { return moduleID; } set { moduleID = value; } }
        public string EncryptCode { get { return encryptCode; } set { encryptCode = value; } }
    }
    public class CheckUserRepVO
    {
        private CheckUserResult result = new CheckUserResult();
        public CheckUserResult Result { get { return result; } }
    }
    public class CheckUserResult
    {
        /// <summary>
        /// The result repeats ModuleID alongside the usual return code and message.
        /// </summary>
        private string retCode, retMessage, moduleID;
        public long RetCode { get { return Tools.StrToLong(retCode); } set { retCode = value.ToString(); } }
        public string RetMessage { get { return retMessage; } set { retMessage = value; } }
        public string ModuleID { get { return moduleID; } set { moduleID = value; } }
    }
    /// <summary>
    /// 修改密码
    /// </summary>
    public class ChgPwdReqVO
    {
        /// <summary>
        /// Both passwords are sent as given text, with no conversion or formatting applied here.
        /// </summary>
        private string userID, oldPassword, newPassword, sessionID;
        public string UserID { get { return userID; } set { userID = value; } }
        public string OldPassword { get { return oldPassword; } set { oldPassword = value; } }
        public string NewPassword { get { return newPassword; } set { newPassword = value; } }
        public long SessionID { get { return Tools.StrToLong(sessionID); } set { sessionID = value.ToString(); } }
    }
    public class ChgPwdRepVO
    {
        /// <summary>
        /// Password changes report only a CommonResult status.
        /// </summary>
        private CommonResult result = new CommonResult();
        public CommonResult Result { get { return result; } }
    }
}
