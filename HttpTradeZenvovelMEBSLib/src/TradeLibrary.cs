/*
 * Adapts trading-client calls to an HTTP request/reply protocol. Each public method copies fields
 * from the interface request into a protocol request and stamps it with the session ID saved at
 * logon. It sends the request through the HTTPCommunicate built in Initialize, then maps the reply
 * back into an interface response, splitting combined commodity codes into market and commodity
 * parts. Logon must run first: it stores the static session and module IDs and reloads the user's
 * cached trades for the day. Trades build up in memory and, past a size threshold, are mirrored to
 * a per-user file whose strings pass through encode and decode. GetSysTime polling drives the
 * heartbeat number, new-trade notices and the reset when the trade day changes.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;
using System.Collections.Generic;

using HttpTrade.Zenvovel.MEBS.VO;
using TradeInterface.Zenvovel.DataVO;
using TradeInterface.Zenvovel.Interface;

namespace HttpTrade.Zenvovel.MEBS.Lib
{
    /// <summary>
    /// One instance keeps its own trade and week-order caches, but the session ID, module ID,
    /// heartbeat number, its lock and the log flag are static and so shared by every instance in
    /// the process.
    /// </summary>
    public class TradeLibrary : ITradeLibrary
    {
        public string tradeSite;
        /// <summary>
        /// Null until Initialize runs. Every request method calls through it, so CommunicationUrl
        /// must be set and Initialize called before any request.
        /// </summary>
        private HTTPCommunicate com = null;
        /// <summary>
        /// Must be assigned by the caller before Logon or CheckUser receive a nonzero number, or
        /// before GetSysTime holds one. Only the string form of its Encrpt result is sent.
        /// </summary>
        public EncryptInterface.EncryptInterface MyEncrypthelper;
        /// <summary>
        /// Default cache name. Logon replaces it with the user ID followed by this name, so each
        /// user gets a separate file; WriteInfo, ReadInfo and the day-change cleanup in GetSysTime
        /// all use the current value.
        /// </summary>
        private string tradebuffer = "tradebuffer.buf";
        /// <summary>
        /// Fixed names, not prefixed with the user ID, so every user of the working directory
        /// shares these two files.
        /// </summary>
        private string orderbuffer = "orderbuffer.buf";
        private string ordertimebuffer = "ordertimebuffer.buf";
        /// <summary>
        /// Highest trade number already held, sent as LastTradeID on each TradeQuery. It is reset
        /// to 0 by Dispose and restored from the cache file at logon.
        /// </summary>
        private long lastTradeId = 0;
        /// <summary>
        /// All trades received for the current day, in arrival order. TradeQuery returns the whole
        /// list on every call, not just the newest batch.
        /// </summary>
        private List<M_TradeInfo> tradeListBuffer = new List<M_TradeInfo>();
        /// <summary>
        /// Once the in-memory trade list reaches this many entries, it is written to the cache file
        /// and later batches are appended as they arrive.
        /// </summary>
        private const int maxTradeCount = 500;
        /// <summary>
        /// False means trades live only in memory. True means the cache file already holds
        /// everything buffered, so each new batch is appended to it before joining the buffer.
        /// </summary>
        private bool isWriteFile = false;
        /// <summary>
        /// Trade day taken from the previous GetSysTime reply. It is empty until the first reply,
        /// so that reply can never trigger the day-change reset.
        /// </summary>
        private string curTradeDay = string.Empty;
        /// <summary>
        /// Last LastID from a GetSysTime reply other than -1, echoed back on the next poll.
        /// </summary>
        private long lastID = 0;
        /// <summary>
        /// -1 marks that no poll has happened since construction or Dispose. GetSysTime then sends
        /// CurLogon 1 and moves the value to 0.
        /// </summary>
        private long tradeTotal = -1;
        /// <summary>
        /// Trade total for which trade messages were last passed on, so an unchanged total does not
        /// repeat the notices.
        /// </summary>
        private long ltradeTotal = 0;
        /// <summary>
        /// Number from the latest GetSysTime reply, shared by all instances and guarded by
        /// LockObject. The next poll sends its Encrpt result, or "0" while it is still zero.
        /// </summary>
        private static int lastSystimeNumber = 0;
        private List<M_OrderInfo> orderListBuffer = new List<M_OrderInfo>();
        private const int maxOrderCount = 500;
        /// <summary>
        /// Update time from the last week-order reply, sent back with the next query. It is 0 after
        /// construction or Dispose.
        /// </summary>
        private long weekOrderUpdateTime = 0;
        /// <summary>
        /// Week orders merged across replies by OrderNO. An entry is replaced in place when a later
        /// reply carries the same order number.
        /// </summary>
        private List<WeekOrderInfo> weekOrderListBuffer = new List<WeekOrderInfo>();
        /// <summary>
        /// Positive RetCode of the last successful Logon. It is static, so every instance and every
        /// later request sends the same value.
        /// </summary>
        private static long sessionID = 0;
        /// <summary>
        /// Module ID from Logon, refreshed by CheckUser whenever that call returns RetCode 0.
        /// </summary>
        private static string moduleID = string.Empty;
        /// <summary>
        /// Serializes GetSysTime's reading of lastSystimeNumber, the request and the storing of the
        /// new number, so concurrent polls cannot send a code derived from an already replaced
        /// number.
        /// </summary>
        private static object LockObject = new object();
        #region ITradeLibrary 成员
        /// <summary>
        /// Defaults to 1. It is only stored and returned here.
        /// </summary>
        int protocolID = 1;
        public int ProtocolID
        {
            get
            {
                return protocolID;
            }
            set
            {
                protocolID = value;
            }
        }
        /// <summary>
        /// Static, so setting IsWriteLog on any instance changes it for all instances.
        /// </summary>
        public static bool isWriteLog = false;
        public bool IsWriteLog
        {
            get
            {
                return isWriteLog;
            }
            set
            {
                isWriteLog = value;
            }
        }
        private string myIpAddress = string.Empty;
        public string IpAddress
        {
            get
            {
                return myIpAddress;
            }
            set
            {
                myIpAddress = value;
            }
        }
        private int myPort = 0;
        public int Port
        {
            get
            {
                return myPort;
            }
            set
            {
                myPort = value;
            }
        }
        /// <summary>
        /// Read only by Initialize, so a new URL takes effect only when Initialize is called again.
        /// </summary>
        private string myCommunicationUrl = string.Empty;
        public string CommunicationUrl
        {
            get
            {
                return myCommunicationUrl;
            }
            set
            {
                myCommunicationUrl = value;
            }
        }
        public void Initialize()
        {
            // Replaces any earlier communicator, so a second call with another URL redirects all
            // later requests.
            com = new HTTPCommunicate(myCommunicationUrl);
        }
        /// <summary>
        /// Clears the in-memory caches and counters so that the next TradeQuery, AllOrderQuery and
        /// GetSysTime start as after a fresh logon. It leaves the cache files, the session and
        /// module IDs, lastID, curTradeDay and ltradeTotal as they are. GetSysTime calls it when
        /// the trade day changes.
        /// </summary>
        public void Dispose()
        {
            orderListBuffer.Clear();
            weekOrderListBuffer.Clear();
            tradeListBuffer.Clear();
            weekOrderUpdateTime = 0;
            lastTradeId = 0;
            // Back to -1 so the next GetSysTime poll announces itself with CurLogon 1.
            tradeTotal = -1;
            // The buffer must again reach maxTradeCount before anything is written to the cache
            // file.
            isWriteFile = false;
        }
        /// <summary>
        /// 记录交易加密密钥
        /// </summary>
        private void recordKey(String username, String key)
        {
            // FileMode.Create truncates an existing file, so only the latest key per user is kept.
            // The file is named after the user ID in the working directory.
            FileStream fs1 = new FileStream(username + ".key", FileMode.Create);
            // Write(string) stores a length prefix followed by the text in big-endian UTF-16.
            // readKey must use the same encoding to read it back.
            BinaryWriter bw1 = new BinaryWriter(fs1, System.Text.Encoding.BigEndianUnicode);
            bw1.Write(key);
            bw1.Close();
            fs1.Close();
        }
        /// <summary>
        /// 读取交易加密密钥
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        private String readKey(String username)
        {
            String result = string.Empty;
            // A missing file yields the empty string, which Logon then sends as the register word.
            if (File.Exists(username + ".key"))
            {
                FileStream fs1 = new FileStream(username + ".key", FileMode.Open);
                BinaryReader br1 = new BinaryReader(fs1, System.Text.Encoding.BigEndianUnicode);
                try
                {
                    result = br1.ReadString();
                }
                catch
                {
                    // A truncated or unreadable key file also yields the empty string instead of
                    // throwing out of Logon.
                    result = "";
                }
                br1.Close();
                fs1.Close();

            }
            return result;
        }

        /// <summary>
        /// Adds weights for character classes found anywhere in the password: lowercase 1,
        /// uppercase 5, any digit 1, three or more digits 5, a special character 5, two or more
        /// specials 5. Bonuses of 2 each apply for mixed case, for digits mixed with non-digits,
        /// and for lowercase, uppercase, digit and special together. For example, "abcdef" scores
        /// 1, "abc1" scores 1+1+2=4, and "1234567" scores 1+5=6 because it has no non-digit for the
        /// bonus.
        /// </summary>
        public int passwordScore(String password)
        {
            int score = 0;
            Regex rl = new Regex("[a-z]");   //校验小写字母  
            Regex rb = new Regex("[A-Z]");   //校验大写字母  
            // Matches as soon as one digit appears, so this term is awarded exactly when r3
            // matches.
            Regex r1 = new Regex("\\d+");    //连续数字  
            // Needs three digits, with any non-digits allowed between them, for example "1a2b3".
            Regex r1_1 = new Regex("(\\d\\D*\\d\\D*\\d)");    //3个以上数字  
            // The accepted special characters include the comma. Any other punctuation or space
            // earns nothing.
            Regex r2 = new Regex("[!,@#$%^&*?_~]");  //校验特殊字符  
            Regex r2_1 = new Regex("([!,@#$%^&*?_~].*[!,@#$%^&*?_~])");  //2个以上特殊字符  
            Regex r3 = new Regex("\\d");     //数字  
            Regex r3_1 = new Regex("\\D");     //非数字  
            if (rl.IsMatch(password)) { score += 1; };
            if (rb.IsMatch(password)) { score += 5; };
            if (r1.IsMatch(password)) { score += 1; };
            if (r1_1.IsMatch(password)) { score += 5; };
            if (r2.IsMatch(password)) { score += 5; };
            if (r2_1.IsMatch(password)) { score += 5; };
            if (rl.IsMatch(password) && rb.IsMatch(password)) { score += 2; };
            if (r3.IsMatch(password) && r3_1.IsMatch(password)) { score += 2; };
            if (rl.IsMatch(password) && rb.IsMatch(password) && r3.IsMatch(password) && r2.IsMatch(password))
            {
                score += 2;
            };
            return score;
        }
        /// <summary>
        /// Asks the server for a per-user number used by Logon and CheckUser. It returns 0 when no
        /// reply arrives, and callers then leave EncryptCode unset.
        /// </summary>
        public int GetNum(TradeInterface.Zenvovel.DataVO.GetNumRequestVO req)
        {
            int result = 0;
            GetNumReqVO request = new GetNumReqVO();
            request.UserID = req.UserID;
            GetNumRepVO r = (GetNumRepVO)com.commuteBYVO(request);
            if (r != null)
            {
                result = r.Result.Number;
            }
            return result;
        }
        public TradeInterface.Zenvovel.DataVO.LogonResponseVO Logon(TradeInterface.Zenvovel.DataVO.LogonRequestVO req)
        {
            TradeInterface.Zenvovel.DataVO.GetNumRequestVO req1 = new TradeInterface.Zenvovel.DataVO.GetNumRequestVO();
            req1.UserID = req.UserID;
            // This number is fetched first, transformed by MyEncrypthelper and sent as
            // EncryptCode. A 0 means the field is not filled.
            int num = GetNum(req1);
            TradeInterface.Zenvovel.DataVO.LogonResponseVO result = new TradeInterface.Zenvovel.DataVO.LogonResponseVO();
            LogonReqVO request = new LogonReqVO();
            request.UserID = req.UserID;
            request.Password = req.Password;
            request.RegisterWord = req.RegisterWord;
            request.VersionInfo = req.VersionInfo;
            if (num != 0)
            {
                request.EncryptCode = MyEncrypthelper.Encrpt(num).ToString();
            }
            // An empty register word is replaced by the key saved from an earlier successful
            // logon, so the user need not type it again.
            if (request.RegisterWord == null || request.RegisterWord.Length == 0)
            {
                request.RegisterWord = readKey(request.UserID);
            }
            LogonRepVO r = (LogonRepVO)com.commuteBYVO(request);
            if (r != null)
            {
                // A positive RetCode is the session ID itself. The caller instead receives RetCode
                // 0 for success and -1 for any code of zero or less.
                if (r.Result.RetCode > 0)
                {
                    // Static, so this session applies to every TradeLibrary instance in the
                    // process.
                    sessionID = r.Result.RetCode;
                    moduleID = r.Result.ModuleID;
                    result.RetCode = 0;
                    result.RetMessage = r.Result.RetMessage;
                    result.LastIP = r.Result.LastIP;
                    result.ChgPWD = r.Result.ChgPWD;
                    result.LastTime = r.Result.LastTime;
                    result.RandomKey = r.Result.RandomKey;
                    result.EnabledFlag = r.Result.EnabledFlag;
                    result.DialogTitle = r.Result.DialogTitle;
                    result.DialogMsg = r.Result.DialogMsg;
                    result.OpenUrl = r.Result.OpenUrl;
                    result.BtnOneMessage = r.Result.BtnOneMessage;
                    result.BtnTwoMessage = r.Result.BtnTwoMessage;
                    result.BtnOneType = r.Result.BtnOneType;
                    result.BtnTwoType = r.Result.BtnTwoType;
                    // A non-empty RandomKey overwrites this user's key file. Later logons without
                    // a register word send it in place of one.
                    if (result.RandomKey != null && result.RandomKey.Length > 0)
                    {

                        recordKey(request.UserID, result.RandomKey);
                    }
                    // Only passwords under eight characters are scored. A score of 0 or 1 means
                    // the password holds only lowercase letters, or only one or two digits, or
                    // nothing at all. The resulting warning is a modal box, so the calling thread
                    // waits until it is dismissed.
                    if (request.Password.Length < 8)
                    {
                        if (passwordScore(request.Password) <= 1)
                        {
                            System.Windows.Forms.MessageBox.Show("您的交易密码过于简单，为了您的交易安全，请及时修改！", "温馨提示",
                                       System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                        }
                    }

                }
                else
                {
                    result.RetCode = -1;
                    result.RetMessage = r.Result.RetMessage;
                }
            }
            // After success the trade cache is tied to this user. A file last written on an
            // earlier day is deleted; a file written today is loaded into memory, and further
            // trades are appended to it.
            if (result.RetCode == 0)
            {
                tradebuffer = request.UserID + "tradebuffer.buf";
                FileInfo tradeBufferFile = new FileInfo(tradebuffer);
                if (tradeBufferFile.Exists)
                {
                    // Compares calendar days only, formatted yyyyMMdd. For example, a file written
                    // at 23:59 is deleted by a logon at 00:01 the next day.
                    if (!tradeBufferFile.LastWriteTime.ToString("yyyyMMdd").Equals(DateTime.Now.ToString("yyyyMMdd")))
                    {
                        tradeBufferFile.Delete();
                    }
                    else
                    {
                        // Cleared first so that a second logon in the same process does not load
                        // the file's records on top of the existing ones.
                        tradeListBuffer.Clear();
                        ReadInfo(tradeListBuffer);
                        // The file already holds these trades, so later batches must be appended
                        // rather than waiting for the 500 threshold.
                        isWriteFile = true;
                        if (tradeListBuffer != null && tradeListBuffer.Count > 0)
                        {
                            // The last record read is taken as the highest trade number, which
                            // holds because records are written in arrival order after duplicates
                            // are removed.
                            lastTradeId = tradeListBuffer[tradeListBuffer.Count - 1].TradeNO;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Rebuilds trades from the cache. For each record, every String-typed private instance
        /// field of a new M_TradeInfo, in the order reflection returns them, receives one decoded
        /// string from the file. The loop ends only when a read throws, normally at end of file. A
        /// partly read last record is dropped, since it is added only after all its fields were
        /// read. FileMode.Open throws if the file is missing, which is why Logon checks for it
        /// first.
        /// </summary>
        public void ReadInfo(List<M_TradeInfo> list)
        {
            FileStream fs = new FileStream(tradebuffer, FileMode.Open);
            BinaryReader br = new BinaryReader(fs);
            try
            {
                while (true)
                {
                    M_TradeInfo si = new M_TradeInfo();
                    System.Reflection.BindingFlags flg = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                    System.Reflection.FieldInfo[] fieldinfo = si.GetType().GetFields(flg);
                    foreach (System.Reflection.FieldInfo info in fieldinfo)
                    {
                        // Only String-typed fields consume a value from the stream. Fields of
                        // other types keep whatever the constructor gave them.
                        if (info.FieldType.Name.Equals("String"))
                        {
                            info.SetValue(si, decode(br.ReadString()));
                        }
                    }
                    list.Add(si);
                    si = null;
                }
            }
            catch (Exception)
            {
                // Also reached at a normal end of file, so this message prints after every read,
                // successful or not.
                Console.WriteLine("\n\n读取结束！");
            }
            br.Close();
            fs.Close();
        }
        /// <summary>
        /// Same scheme as ReadInfo, applied to WeekOrderInfo records from the shared order file
        /// written by WriteWeekOrderInfo. The file must already exist, as FileMode.Open throws
        /// otherwise.
        /// </summary>
        public void ReadWeekOrderInfo(List<WeekOrderInfo> list)
        {
            FileStream fs = new FileStream(orderbuffer, FileMode.Open);
            BinaryReader br = new BinaryReader(fs);
            try
            {
                while (true)
                {
                    WeekOrderInfo wo = new WeekOrderInfo();
                    System.Reflection.BindingFlags flg = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                    System.Reflection.FieldInfo[] fieldinfo = wo.GetType().GetFields(flg);
                    foreach (System.Reflection.FieldInfo info in fieldinfo)
                    {
                        if (info.FieldType.Name.Equals("String"))
                        {
                            info.SetValue(wo, decode(br.ReadString()));
                        }
                    }
                    list.Add(wo);
                    wo = null;
                }
            }
            catch (Exception)
            {
                Console.WriteLine("\n\n读取结束！");
            }
            br.Close();
            fs.Close();

        }
        /// <summary>
        /// Restores weekOrderUpdateTime from a file holding one 8-byte integer, as written by
        /// WriteOrderTimeInfo. A file shorter than eight bytes leaves the field unchanged.
        /// </summary>
        public void ReadOrderTimeInfo()
        {
            FileStream fs = new FileStream(ordertimebuffer, FileMode.Open);
            BinaryReader br = new BinaryReader(fs);
            try
            {
                weekOrderUpdateTime = br.ReadInt64();
            }
            catch (Exception)
            {
                Console.WriteLine("\n\n读取结束！");
            }
            br.Close();
            fs.Close();
        }
        /// <summary>
        /// Writes each trade as seventeen length-prefixed encoded strings, with numbers turned to
        /// text by ToString. ReadInfo reads them back into M_TradeInfo's string fields, so the
        /// count and order written here must match what that reader fills.
        /// </summary>
        public void WriteInfo(List<M_TradeInfo> list)
        {
            FileStream fs = null;
            // Append keeps the records of earlier batches from today. Create is used only when the
            // file does not exist yet.
            if (File.Exists(tradebuffer))
            {
                fs = new FileStream(tradebuffer, FileMode.Append);//追加文件
            }
            else
            {
                fs = new FileStream(tradebuffer, FileMode.Create);//创建写入文件 
            }
            BinaryWriter bw = new BinaryWriter(fs);
            foreach (M_TradeInfo info in list)
            {
                String[] fileds ={info.TradeNO.ToString(),info.OrderNO.ToString(),info.TradeTime,info.BuySell.ToString(),info.SettleBasis.ToString(),info.TraderID,
                                  info.FirmID,info.CustomerID,info.CommodityID,info.TradePrice.ToString(),info.TradeQuantity.ToString(),
                                  info.TransferPrice.ToString(),info.TransferPL.ToString(),info.Comm.ToString(),
                                  info.STradeNO.ToString(),info.ATradeNO.ToString(),info.TradeType.ToString()};
                for (int i = 0; i < fileds.Length; i++)
                {
                    // A null value is written as an empty string so that every record keeps
                    // exactly seventeen entries and the reader stays aligned.
                    if (fileds[i] != null)
                        bw.Write(encode(fileds[i]));
                    else
                        bw.Write("");
                }
                // Flushed after each record so that an interrupted write loses at most the record
                // in progress.
                bw.Flush();
            }
            bw.Close();
            fs.Close();
        }
        /// <summary>
        /// Unlike WriteInfo, this always truncates the file and rewrites the whole list, sixteen
        /// strings per order.
        /// </summary>
        public void WriteWeekOrderInfo(List<WeekOrderInfo> list)
        {
            FileStream fs = null;
            fs = new FileStream(orderbuffer, FileMode.Create);
            BinaryWriter bw = new BinaryWriter(fs);
            foreach (WeekOrderInfo info in list)
            {
                String[] fileds ={info.OrderNO.ToString(),info.Time.ToString(),info.State.ToString(),
                                  info.BuySell.ToString(),info.SettleBasis.ToString(),info.TraderID.ToString(),
                                  info.FirmID.ToString(),info.CustomerID.ToString(),info.CommodityID.ToString(),
                                  info.OrderPrice.ToString(),info.OrderQuantity.ToString(),
                                  info.Balance.ToString(),info.LPrice.ToString(),
                                  info.WithDrawTime.ToString(),info.CBasis.ToString(), info.BillTradeType.ToString()};
                for (int i = 0; i < fileds.Length; i++)
                {
                    if (fileds[i] != null)
                        bw.Write(encode(fileds[i]));
                    else
                        bw.Write("");
                }
                bw.Flush();
            }
            bw.Close();
            fs.Close();
        }
        public void WriteOrderTimeInfo(long updateTime)
        {
            FileStream fs = null;
            // Create truncates the file, so it holds only the latest update time.
            fs = new FileStream(ordertimebuffer, FileMode.Create);//创建写入文件 
            BinaryWriter bw = new BinaryWriter(fs);
            bw.Write(updateTime);
            bw.Close();
            fs.Close();
        }
        /// <summary>
        /// Shifts the character at position i by 12 minus 2i. For example, "AB" becomes 'A'+12 =
        /// 'M' and 'B'+12-2 = 'L', giving "ML". From position 6 on the shift is zero or negative.
        /// decode undoes it position by position.
        /// </summary>
        public string encode(string str)
        {
            string s = "";
            for (int i = 0; i < str.Length; i++)
            {
                s += (char)(str[i] + 12 - i * 2);
            }
            return s;
        }
        /// <summary>
        /// Inverse of encode: at position i it subtracts 12 and adds 2i, so "ML" gives back "AB".
        /// The input must start at the same position encode started from.
        /// </summary>
        public string decode(string str)
        {
            string s = "";
            for (int i = 0; i < str.Length; i++)
            {
                s += (char)(str[i] - 12 + i * 2);
            }
            return s;
        }
        /// <summary>
        /// Sends the stored session ID and returns the server's code and message. The session, the
        /// caches and the files are left as they are. As in every request method here, a null reply
        /// returns the freshly built response with its default values.
        /// </summary>
        public TradeInterface.Zenvovel.DataVO.ResponseVO Logoff(string userID)
        {
            TradeInterface.Zenvovel.DataVO.ResponseVO result = new TradeInterface.Zenvovel.DataVO.ResponseVO();
            LogoffReqVO request = new LogoffReqVO();
            request.UserID = userID;
            request.SessionID = sessionID;
            LogoffRepVO r = (LogoffRepVO)com.commuteBYVO(request);
            if (r != null)
            {
                result.RetCode = r.Result.RetCode;
                result.RetMessage = r.Result.RetMessage;
            }
            return result;
        }
        /// <summary>
        /// Re-validates the user against the current session and module. Like Logon, it first
        /// fetches and transforms a fresh number. A RetCode of 0 refreshes the stored moduleID, and
        /// the server's code is returned unchanged.
        /// </summary>
        public TradeInterface.Zenvovel.DataVO.ResponseVO CheckUser(string userID)
        {
            TradeInterface.Zenvovel.DataVO.GetNumRequestVO req1 = new TradeInterface.Zenvovel.DataVO.GetNumRequestVO();
            req1.UserID = userID;
            int num = GetNum(req1);
            TradeInterface.Zenvovel.DataVO.ResponseVO result = new TradeInterface.Zenvovel.DataVO.ResponseVO();
            CheckUserReqVO request = new CheckUserReqVO();
            request.UserID = userID;
            request.SessionID = sessionID;
            request.ModuleID = moduleID;
            if (num != 0)
            {
                request.EncryptCode = MyEncrypthelper.Encrpt(num).ToString();
            }
            CheckUserRepVO r = (CheckUserRepVO)com.commuteBYVO(request);
            if (r != null)
            {
                if (r.Result.RetCode == 0)
                {
                    moduleID = r.Result.ModuleID;
                }
                result.RetCode = r.Result.RetCode;
                result.RetMessage = r.Result.RetMessage;
            }
            return result;
        }
        public TradeInterface.Zenvovel.DataVO.ResponseVO ChangePwd(TradeInterface.Zenvovel.DataVO.ChgPwdRequestVO req)
        {
            TradeInterface.Zenvovel.DataVO.ResponseVO result = new TradeInterface.Zenvovel.DataVO.ResponseVO();
            ChgPwdReqVO request = new ChgPwdReqVO();
            request.UserID = req.UserID;
            request.OldPassword = req.OldPassword;
            request.NewPassword = req.NewPassword;
            request.SessionID = sessionID;
            ChgPwdRepVO r = (ChgPwdRepVO)com.commuteBYVO(request);
            if (r != null)
            {
                result.RetCode = r.Result.RetCode;
                result.RetMessage = r.Result.RetMessage;
            }
            return result;
        }
        /// <summary>
        /// Only the first entry of the firm list is used. An empty or missing list leaves RealFunds
        /// at its default.
        /// </summary>
        public TradeInterface.Zenvovel.DataVO.FirmFundsResponseVO GetFirmFunds(string userID)
        {
            TradeInterface.Zenvovel.DataVO.FirmFundsResponseVO result = new TradeInterface.Zenvovel.DataVO.FirmFundsResponseVO();
            FirmFundsReqVO request = new FirmFundsReqVO();
            request.UserID = userID;
            request.SessionID = sessionID;
            FirmFundsRepVO r = (FirmFundsRepVO)com.commuteBYVO(request);
            if (r != null)
            {
                result.RetCode = r.Result.RetCode;
                result.RetMessage = r.Result.RetMessage;
                List<FirmFunds> list = r.ResultList.FirmInfoList;
                if (list != null && list.Count > 0)
                {
                    FirmFunds fFunds = list[0];
                    result.RealFunds = fFunds.RealFunds;
                }
            }
            return result;
        }
        /// <summary>
        /// Copies the first firm entry only. CDS is created only when that entry carries at least
        /// one code.
        /// </summary>
        public TradeInterface.Zenvovel.DataVO.FirmInfoResponseVO GetFirmInfo(string userID)
        {
            TradeInterface.Zenvovel.DataVO.FirmInfoResponseVO result = new TradeInterface.Zenvovel.DataVO.FirmInfoResponseVO();
            FirmInfoReqVO request = new FirmInfoReqVO();
            request.UserID = userID;
            request.SessionID = sessionID;
            FirmInfoRepVO r = (FirmInfoRepVO)com.commuteBYVO(request);
            if (r != null)
            {
                result.RetCode = r.Result.RetCode;
                result.RetMessage = r.Result.RetMessage;
                List<FirmInfo> list = r.ResultList.FirmInfoList;
                if (list != null && list.Count > 0)
                {
                    FirmInfo fInfo = list[0];
                    result.FirmID = fInfo.FirmID;
                    result.FirmName = fInfo.FirmName;
                    result.InitFund = fInfo.InitFund;
                    result.YesterdayBail = fInfo.YesterdayBail;
                    result.YesterdayFL = fInfo.YesterdayFL;
                    result.CurrentBail = fInfo.CurrentBail;
                    result.CurrentFL = fInfo.CurrentFL;
                    result.OrderFrozenFund = fInfo.OrderFrozenFund;
                    result.OtherFrozenFund = fInfo.OtherFrozenFund;
                    result.RealFund = fInfo.RealFund;
                    result.Fee = fInfo.Fee;
                    result.TransferPL = fInfo.TransferPL;
                    result.SellAboutM = fInfo.SellAboutM;
                    result.GoodsFund = fInfo.GoodsFund;
                    result.IssueFund = fInfo.IssueFund;
                    result.CurrentFund = fInfo.CurrentFund;
                    result.CommodityValue = fInfo.CommodityValue;
                    result.Comm = fInfo.Comm;
                    result.RegWarHoseFee = fInfo.RegWarHoseFee;
                    result.CollectionPL = fInfo.CollectionPL;
                    if (fInfo.CodeList.M_CodeList != null && fInfo.CodeList.M_CodeList.Count > 0)
                    {
                        List<HttpTrade.Zenvovel.MEBS.VO.Code> listCodes = fInfo.CodeList.M_CodeList;
                        if (result.CDS == null)
                            result.CDS = new List<TradeInterface.Zenvovel.DataVO.Code>();
                        // Each code becomes a new interface Code with only CD set, keeping the
                        // server's order.
                        for (int i = 0; i < listCodes.Count; i++)
                        {
                            TradeInterface.Zenvovel.DataVO.Code code = new TradeInterface.Zenvovel.DataVO.Code();
                            code.CD = listCodes[i].M_Code;
                            result.CDS.Add(code);
                        }
                    }
                    result.CurrentRight = fInfo.CurrentRight;
                    result.InOutFund = fInfo.InOutFund;
                    result.HoldingPL = fInfo.HoldingPL;
                    result.OtherChange = fInfo.OtherChange;
                    result.ImpawnFund = fInfo.ImpawnFund;
                    result.Status = fInfo.Status;
                    result.AMHolding = fInfo.AMHolding;
                    result.CurMHolding = fInfo.CurMHolding;
                    result.CurrentOpen = fInfo.CurrentOpen;
                    result.MinFund = fInfo.MinFund;
                    result.SFund = fInfo.SFund;
                    result.CustomerID = fInfo.CustomerID;
                    result.CustomerName = fInfo.CustomerName;
                }
            }
            return result;
        }
        /// <summary>
        /// The interface keeps market and commodity apart, while the protocol wants one combined
        /// ID, so GetCommodityID joins them. The reply carries only a code and a message.
        /// </summary>
        public TradeInterface.Zenvovel.DataVO.ResponseVO Order(TradeInterface.Zenvovel.DataVO.OrderRequestVO req)
        {
            TradeInterface.Zenvovel.DataVO.ResponseVO result = new TradeInterface.Zenvovel.DataVO.ResponseVO();
            OrderReqVO request = new OrderReqVO();
            request.UserID = req.UserID;
            request.CustomerID = req.CustomerID;
            request.BuySell = req.BuySell;
            request.CommodityID = GetCommodityID(req.MarketID, req.CommodityID);
            request.Price = req.Price;
            request.Quantity = req.Quantity;
            request.SettleBasis = req.SettleBasis;
            request.CloseMode = req.CloseMode;
            request.TimeFlag = req.TimeFlag;
            request.LPrice = req.LPrice;
            request.SessionID = sessionID;
            request.BillType = req.BillType;
            OrderRepVO r = (OrderRepVO)com.commuteBYVO(request);
            if (r != null)
            {
                result.RetCode = r.Result.RetCode;
                result.RetMessage = r.Result.RetMessage;
            }
            return result;
        }
        /// <summary>
        /// Cancels by order number within the stored session. Only the server's code and message
        /// come back.
        /// </summary>
        public TradeInterface.Zenvovel.DataVO.ResponseVO WithDrawOrder(TradeInterface.Zenvovel.DataVO.WithDrawOrderRequestVO req)
        {
            TradeInterface.Zenvovel.DataVO.ResponseVO result = new TradeInterface.Zenvovel.DataVO.ResponseVO();
            WithDrawOrderReqVO request = new WithDrawOrderReqVO();
            request.UserID = req.UserID;
            request.OrderNo = req.OrderNo;
            request.SessionID = sessionID;
            WithDrawOrderRepVO r = (WithDrawOrderRepVO)com.commuteBYVO(request);
            if (r != null)
            {
                result.RetCode = r.Result.RetCode;
                result.RetMessage = r.Result.RetMessage;
            }
            return result;
        }

        /// <summary>
        /// Asks for trades after lastTradeId, merges the reply into tradeListBuffer and returns the
        /// whole buffered list, filtered by market when one is requested. Callers therefore always
        /// receive the full day rather than the increment. TotalRecord is the server's figure and
        /// need not equal the returned count.
        /// </summary>
        public TradeInterface.Zenvovel.DataVO.TradeQueryResponseVO TradeQuery(TradeInterface.Zenvovel.DataVO.TradeQueryRequestVO req)
        {
            TradeInterface.Zenvovel.DataVO.TradeQueryResponseVO result = new TradeInterface.Zenvovel.DataVO.TradeQueryResponseVO();
            TradeQueryReqVO request = new TradeQueryReqVO();
            request.UserID = req.UserID;
            request.MarketID = req.MarketID;
            request.LastTradeID = lastTradeId;
            request.SessionID = sessionID;
            TradeQueryRepVO r = (TradeQueryRepVO)com.commuteBYVO(request);
            if (r != null)
            {
                result.RetCode = r.Result.RetCode;
                result.RetMessage = r.Result.RetMessage;
                result.TotalRecord = r.Result.TotalRecord;
                if (r.ResultList.TradeInfoList != null)
                {
                    //处理重复记录
                    if (tradeListBuffer.Count > 0)
                    {
                        // Drops leading trades already held. For example, with the buffer ending
                        // at 105 and a reply of 103, 104, 106, the first two are removed. Removal
                        // stops at the first newer trade, so a reply out of trade-number order can
                        // keep an older one.
                        while (r.ResultList.TradeInfoList.Count > 0
                                        && r.ResultList.TradeInfoList[0].TradeNO <= tradeListBuffer[tradeListBuffer.Count - 1].TradeNO)
                        {
                            r.ResultList.TradeInfoList.RemoveAt(0);
                        }
                    }
                    // Order matters here. When the file already holds the buffer, only the new
                    // batch is appended, and it is appended before it joins the buffer so nothing
                    // is written twice.
                    if (isWriteFile)
                        WriteInfo(r.ResultList.TradeInfoList);
                    tradeListBuffer.AddRange(r.ResultList.TradeInfoList);
                    // The first time the buffer reaches 500, for example 480 held plus 30 new, all
                    // 510 are written at once. After that, batches go through the append branch
                    // above.
                    if (tradeListBuffer.Count >= maxTradeCount && !isWriteFile)
                    {
                        WriteInfo(tradeListBuffer);
                        isWriteFile = true;
                    }
                }

                if (tradeListBuffer != null && tradeListBuffer.Count > 0)
                {
                    if (result.TradeInfoList == null)
                        result.TradeInfoList = new List<TradeInterface.Zenvovel.DataVO.TradeInfo>();
                    for (int i = 0; i < tradeListBuffer.Count; i++)
                    {
                        M_TradeInfo info = tradeListBuffer[i];
                        // Taken from the last buffered trade before the market filter, so
                        // lastTradeId advances even when that trade is filtered out of this
                        // result.
                        if (i == tradeListBuffer.Count - 1)
                            lastTradeId = info.TradeNO;
                        //如果请求的marketID存在,而且返回的结果剔除掉已经返回不满足条件的数据
                        if (req.MarketID != null && req.MarketID.Length > 0
                            && !GetMarketAndeComm(info.CommodityID).marketID.Equals(req.MarketID))
                            continue;
                        TradeInterface.Zenvovel.DataVO.TradeInfo tInfo = new TradeInterface.Zenvovel.DataVO.TradeInfo();
                        tInfo.TradeNO = info.TradeNO;
                        tInfo.OrderNO = info.OrderNO;
                        tInfo.TradeTime = info.TradeTime;
                        tInfo.BuySell = info.BuySell;
                        tInfo.SettleBasis = info.SettleBasis;
                        tInfo.TraderID = info.TraderID;
                        tInfo.FirmID = info.FirmID;
                        tInfo.CustomerID = info.CustomerID;
                        // Buffered commodity IDs carry a two-character market prefix, split here
                        // into MarketID and CommodityID.
                        MarketAndeComm mac = GetMarketAndeComm(info.CommodityID);
                        tInfo.MarketID = mac.marketID;
                        tInfo.CommodityID = mac.commodityID;
                        tInfo.TradePrice = info.TradePrice;
                        tInfo.TradeQuantity = info.TradeQuantity;
                        tInfo.TransferPrice = info.TransferPrice;
                        tInfo.TransferPL = info.TransferPL;
                        tInfo.Comm = info.Comm;
                        tInfo.STradeNO = info.STradeNO;
                        tInfo.ATradeNO = info.ATradeNO;
                        tInfo.TradeType = info.TradeType;
                        result.TradeInfoList.Add(tInfo);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Summary rows keep only the commodity part of each combined ID; the market prefix is
        /// dropped and no market field is set.
        /// </summary>
        public TradeInterface.Zenvovel.DataVO.TradeSumQueryResponseVO TradeSumQuery(TradeInterface.Zenvovel.DataVO.TradeSumQueryRequestVO req)
        {
            TradeInterface.Zenvovel.DataVO.TradeSumQueryResponseVO result = new TradeInterface.Zenvovel.DataVO.TradeSumQueryResponseVO();
            TradeSumQueryReqVO request = new TradeSumQueryReqVO();
            request.UserID = req.UserID;
            request.SessionID = sessionID;
            TradeSumQueryRepVO r = (TradeSumQueryRepVO)com.commuteBYVO(request);
            if (r != null)
            {
                result.RetCode = r.Result.RetCode;
                result.RetMessage = r.Result.RetMessage;
                if (r.ResultList.TradeSumInfoList != null && r.ResultList.TradeSumInfoList.Count > 0)
                {
                    if (result.TradeSumInfoList == null)
                        result.TradeSumInfoList = new List<TradeInterface.Zenvovel.DataVO.TradeSumInfo>();
                    for (int i = 0; i < r.ResultList.TradeSumInfoList.Count; i++)
                    {
                        M_TradeSumInfo info = r.ResultList.TradeSumInfoList[i];
                        TradeInterface.Zenvovel.DataVO.TradeSumInfo tInfo = new TradeInterface.Zenvovel.DataVO.TradeSumInfo();
                        MarketAndeComm mac = GetMarketAndeComm(info.CommodityID);
                        tInfo.CommodityID = mac.commodityID;
                        tInfo.BuyQty = info.BuyQty;
                        tInfo.BuyComm = info.BuyComm;
                        tInfo.BuyAvg = info.BuyAvg;
                        tInfo.SellQty = info.SellQty;
                        tInfo.SellComm = info.SellComm;
                        tInfo.SellAvg = info.SellAvg;
                        result.TradeSumInfoList.Add(tInfo);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Heartbeat poll. It sends lastID, the known trade total and a code derived from the
        /// previous reply's number. It returns the server time and broadcasts, plus new-trade
        /// messages when the total changes, and resets the day's caches when the trade day rolls
        /// over.
        /// </summary>
        public TradeInterface.Zenvovel.DataVO.SysTimeQueryResponseVO GetSysTime(TradeInterface.Zenvovel.DataVO.SysTimeQueryRequestVO req)
        {
            TradeInterface.Zenvovel.DataVO.SysTimeQueryResponseVO result = new TradeInterface.Zenvovel.DataVO.SysTimeQueryResponseVO();
            SysTimeQueryReqVO request = new SysTimeQueryReqVO();
            request.UserID = req.UserID;
            request.LastID = lastID;
            // First poll since construction or Dispose: it reports a total of 0 with CurLogon 1,
            // and later polls send CurLogon 0.
            if (tradeTotal == -1)
            {
                tradeTotal = 0;
                request.TradeCount = tradeTotal;
                request.CurLogon = 1;
            }
            else
            {
                request.TradeCount = tradeTotal;
                request.CurLogon = 0;
            }
            request.SessionID = sessionID;
            // The lock covers building the code, the round trip and storing the new number, so two
            // concurrent polls cannot both answer the same number.
            lock (LockObject)
            {
                if (lastSystimeNumber != 0)
                {
                    request.EncryptCode = MyEncrypthelper.Encrpt(lastSystimeNumber).ToString();
                }
                else
                {
                    request.EncryptCode = "0";
                }
                SysTimeQueryRepVO r = (SysTimeQueryRepVO)com.commuteBYVO(request);
                if (r != null)
                {
                    result.RetCode = r.Result.RetCode;
                    result.RetMessage = r.Result.RetMessage;
                    result.CurrentTime = r.Result.CurrentTime;
                    result.CurrentDate = r.Result.CurrentDate;
                    result.MicroSecond = r.Result.MicroSecond;
                    result.TradeSite = r.Result.TradeSite;
                    // Stored for the next poll, so each poll answers the number handed out by the
                    // one before it.
                    lastSystimeNumber = r.Result.Number;
                    // -1 means the server has no new ID, and the previous one is kept.
                    if (r.Result.LastID != -1)
                        lastID = r.Result.LastID;
                    if (r.Result.BroadcastList.M_Broadcast != null && r.Result.BroadcastList.M_Broadcast.Count > 0)
                    {
                        List<M_Broadcast> list = r.Result.BroadcastList.M_Broadcast;
                        if (result.BroadcastList == null)
                            result.BroadcastList = new List<TradeInterface.Zenvovel.DataVO.Broadcast>();
                        for (int i = 0; i < list.Count; i++)
                        {
                            TradeInterface.Zenvovel.DataVO.Broadcast bc = new TradeInterface.Zenvovel.DataVO.Broadcast();
                            bc.content = list[i].BCContent;
                            result.BroadcastList.Add(bc);
                        }
                    }
                    result.NewTrade = r.Result.NewTrade;
                    result.TradeTotal = r.Result.TradeTotal;
                    // Likewise, -1 keeps the previous total.
                    if (result.TradeTotal != -1)
                        tradeTotal = result.TradeTotal;
                    // Trade messages are passed on only when the server flags new trades and the
                    // total differs from the one last reported. For example, totals 5, 5, 7 with
                    // NewTrade 1 give notices on the first and third polls only, since ltradeTotal
                    // starts at 0.
                    if (result.NewTrade == 1
                        && tradeTotal != ltradeTotal)
                    {
                        ltradeTotal = tradeTotal;
                        if (r.Result.TradeMessageList.M_TradeMessage != null && r.Result.TradeMessageList.M_TradeMessage.Count > 0)
                        {
                            List<M_TradeMessage> list = r.Result.TradeMessageList.M_TradeMessage;
                            if (result.TradeMessageList == null)
                                result.TradeMessageList = new List<TradeInterface.Zenvovel.DataVO.TradeMessage>();
                            for (int i = 0; i < list.Count; i++)
                            {
                                TradeInterface.Zenvovel.DataVO.TradeMessage tMessage = new TradeInterface.Zenvovel.DataVO.TradeMessage();
                                tMessage.OrderNO = list[i].OrderNO;
                                MarketAndeComm mac = GetMarketAndeComm(list[i].CommodityID);
                                tMessage.MarketID = mac.marketID;
                                tMessage.CommodityID = mac.commodityID;
                                tMessage.TradeQuatity = list[i].TradeQuatity;
                                result.TradeMessageList.Add(tMessage);
                            }
                        }
                    }
                    // When the reply's trade day differs from the one seen before, the day's trade
                    // file is deleted and Dispose clears memory state. Trade numbering then
                    // restarts from 0, and the next poll sends CurLogon 1 again.
                    if (curTradeDay != null && curTradeDay.Length > 0)
                    {
                        if (!curTradeDay.Equals(r.Result.TradeDay))
                        {
                            FileInfo tradeBufferFile = new FileInfo(tradebuffer);
                            if (tradeBufferFile.Exists)
                                tradeBufferFile.Delete();
                            Dispose();
                        }
                    }
                    // Set after the comparison so the next poll compares against this reply's day.
                    curTradeDay = r.Result.TradeDay;
                }
            }
            return result;
        }
        /// <summary>
        /// Same as AllOrderQuery but keeps only orders with State 1 or 2. The merge into the buffer
        /// still takes in orders of every state.
        /// </summary>
        public TradeInterface.Zenvovel.DataVO.OrderQueryResponseVO OrderQuery(TradeInterface.Zenvovel.DataVO.OrderQueryRequestVO req)
        {
            TradeInterface.Zenvovel.DataVO.OrderQueryResponseVO result=AllOrderQuery(req);
            if (result.OrderInfoList != null)
                result.OrderInfoList = result.OrderInfoList.FindAll(o => o.State == 1 || o.State == 2);
            return result;
        }

        /// <summary>
        /// Sends the stored update time, merges the returned orders into weekOrderListBuffer by
        /// OrderNO, and returns the whole merged list rather than only this reply's orders.
        /// </summary>
        public TradeInterface.Zenvovel.DataVO.OrderQueryResponseVO AllOrderQuery(TradeInterface.Zenvovel.DataVO.OrderQueryRequestVO req)
        {
            TradeInterface.Zenvovel.DataVO.OrderQueryResponseVO result = new TradeInterface.Zenvovel.DataVO.OrderQueryResponseVO();
            WeekOrderQueryReqVO request = new WeekOrderQueryReqVO();
            request.UserID = req.UserID;
            request.MarketID = req.MarketID;
            request.BuySell = req.BuySell;
            request.OrderNO = req.OrderNO;
            request.CommodityID = GetCommodityID(req.MarketID, req.CommodityID);
            request.StartNum = req.StartNum;
            request.RecordCount = req.RecordCount;
            request.SessionID = sessionID;
            request.UpdateTime = weekOrderUpdateTime;
            WeekOrderQueryRepVO r = (WeekOrderQueryRepVO)com.commuteBYVO(request);
            if (r != null)
            {
                result.RetCode = r.Result.RetCode;
                result.RetMessage = r.Result.RetMessage;
                result.TotalRecord = r.Result.TotalRecord;
                // Taken from every reply and sent back as UpdateTime on the next query.
                weekOrderUpdateTime = r.Result.UpdateTime;
                List<WeekOrderInfo> list = r.ResultList.WeekOrderList;


                // The count is fixed before the loop, so orders appended during this reply are not
                // searched. Two entries with the same OrderNO in one reply are therefore both
                // appended. For example, buffer {1, 2} and reply {2, 3} give {1, 2', 3}, with 2
                // replaced in place.
                int count = weekOrderListBuffer.Count;
                if (list != null)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        bool isHave = false;
                        for (int j = 0; j < count; j++)
                        {
                            if (list[i].OrderNO == weekOrderListBuffer[j].OrderNO)
                            {
                                weekOrderListBuffer[j] = list[i];
                                isHave = true;
                                break;
                            }
                        }
                        if (!isHave)
                            weekOrderListBuffer.Add(list[i]);
                    }
                }
                if (weekOrderListBuffer != null && weekOrderListBuffer.Count > 0)
                {
                    if (result.OrderInfoList == null)

                        result.OrderInfoList = new List<TradeInterface.Zenvovel.DataVO.OrderInfo>();

                    for (int i = 0; i < weekOrderListBuffer.Count; i++)
                    {
                        WeekOrderInfo info = weekOrderListBuffer[i];
                        TradeInterface.Zenvovel.DataVO.OrderInfo oInfo = new TradeInterface.Zenvovel.DataVO.OrderInfo();
                        oInfo.OrderNO = info.OrderNO;
                        oInfo.Time = info.Time;
                        oInfo.State = info.State;
                        oInfo.BuySell = info.BuySell;
                        oInfo.SettleBasis = info.SettleBasis;
                        oInfo.TraderID = info.TraderID;
                        oInfo.FirmID = info.FirmID;
                        oInfo.CustomerID = info.CustomerID;
                        // A negative CBasis is reported as BillType.ANY; zero and above pass
                        // through unchanged.
                        oInfo.CBasis = (int)BillType.ANY;
                        if (info.CBasis >= 0)
                        {
                            oInfo.CBasis = info.CBasis;
                        }
                        // A BillTradeType of zero or less becomes BillTradeType.NONE; positive
                        // values pass through.
                        oInfo.BillTradeType = (int)BillTradeType.NONE;
                        if (info.BillTradeType > 0)
                        {
                            oInfo.BillTradeType = info.BillTradeType;
                        }
                        MarketAndeComm mac = GetMarketAndeComm(info.CommodityID);
                        oInfo.MarketID = mac.marketID;
                        oInfo.CommodityID = mac.commodityID;
                        oInfo.OrderPrice = info.OrderPrice;
                        oInfo.OrderQuantity = info.OrderQuantity;
                        oInfo.Balance = info.Balance;
                        oInfo.LPrice = info.LPrice;
                        oInfo.WithDrawTime = info.WithDrawTime;

                        result.OrderInfoList.Add(oInfo);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Per-price holding details. The market prefix is stripped from each commodity ID, and
        /// only the commodity part is returned.
        /// </summary>
        public TradeInterface.Zenvovel.DataVO.HoldingDetailResponseVO HoldPtByPrice(TradeInterface.Zenvovel.DataVO.HoldingDetailRequestVO req)
        {
            TradeInterface.Zenvovel.DataVO.HoldingDetailResponseVO result = new TradeInterface.Zenvovel.DataVO.HoldingDetailResponseVO();
            HoldingDetailReqVO request = new HoldingDetailReqVO();
            request.UserID = req.UserID;
            request.MarketID = req.MarketID;
            request.CommodityID = GetCommodityID(req.MarketID, req.CommodityID);
            request.StartNum = req.StartNum;
            request.RecordCount = req.RecordCount;
            request.SessionID = sessionID;
            HoldingDetailRepVO r = (HoldingDetailRepVO)com.commuteBYVO(request);
            if (r != null)
            {
                result.RetCode = r.Result.RetCode;
                result.RetMessage = r.Result.RetMessage;
                result.TotalRecord = r.Result.TotalRecord;
                List<M_HoldingDetailInfo> list = r.ResultList.HoldingDetailInfoList;
                if (list != null && list.Count > 0)
                {
                    if (result.HoldingDetailInfoList == null)
                        result.HoldingDetailInfoList = new List<TradeInterface.Zenvovel.DataVO.HoldingDetailInfo>();
                    for (int i = 0; i < list.Count; i++)
                    {
                        M_HoldingDetailInfo info = list[i];
                        TradeInterface.Zenvovel.DataVO.HoldingDetailInfo dInfo = new TradeInterface.Zenvovel.DataVO.HoldingDetailInfo();
                        MarketAndeComm mac = GetMarketAndeComm(info.CommodityID);
                        dInfo.CommodityID = mac.commodityID;
                        dInfo.CustomerID = info.CustomerID;
                        dInfo.BuySell = info.BuySell;
                        dInfo.AmountOnOrder = info.AmountOnOrder;
                        dInfo.Price = info.Price;
                        dInfo.GOQuantity = info.GOQuantity;
                        dInfo.Bail = info.Bail;
                        result.HoldingDetailInfoList.Add(dInfo);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Looks up the counterparty of one trade number. Only the ID and name come back, along
        /// with the code and message.
        /// </summary>
        public TradeInterface.Zenvovel.DataVO.TradeOrderOpponentResponse TradeOpponentInfoQuery(TradeInterface.Zenvovel.DataVO.TradeOrderOpponentRequestVO req)
        {
            TradeInterface.Zenvovel.DataVO.TradeOrderOpponentResponse result = new TradeInterface.Zenvovel.DataVO.TradeOrderOpponentResponse();
            TradeOrderOpponentReqVO request = new TradeOrderOpponentReqVO();
            request.UserID = req.UserID;
            request.TradeNO = req.TradeNO;
            request.SessionID = sessionID;
            TradeOrderOpponentRepVO r = (TradeOrderOpponentRepVO)com.commuteBYVO(request);
            if (r != null)
            {
                result.RetCode = r.Result.RetCode;
                result.RetMessage = r.Result.RetMessage;
                result.OpponentID = r.Result.OpponentID;
                result.OpponentName = r.Result.OpponentName;
            }
            return result;
        }
        /// <summary>
        /// Holdings are paged by StartNum and RecordCount. Each row's combined ID is split back
        /// into MarketID and CommodityID.
        /// </summary>
        public TradeInterface.Zenvovel.DataVO.HoldingQueryResponseVO HoldingQuery(TradeInterface.Zenvovel.DataVO.HoldingQueryRequestVO req)
        {
            TradeInterface.Zenvovel.DataVO.HoldingQueryResponseVO result = new TradeInterface.Zenvovel.DataVO.HoldingQueryResponseVO();
            HoldingQueryReqVO request = new HoldingQueryReqVO();
            request.UserID = req.UserID;
            request.MarketID = req.MarketID;
            request.CommodityID = GetCommodityID(req.MarketID, req.CommodityID);
            request.StartNum = req.StartNum;
            request.RecordCount = req.RecordCount;
            request.SessionID = sessionID;
            HoldingQueryRepVO r = (HoldingQueryRepVO)com.commuteBYVO(request);
            if (r != null)
            {
                result.RetCode = r.Result.RetCode;
                result.RetMessage = r.Result.RetMessage;
                result.TotalRecord = r.Result.TotalRecord;
                List<M_HoldingInfo> list = r.ResultList.HoldingInfoList;
                if (list != null && list.Count > 0)
                {
                    if (result.HoldingInfoList == null)
                        result.HoldingInfoList = new List<TradeInterface.Zenvovel.DataVO.HoldingInfo>();
                    for (int i = 0; i < list.Count; i++)
                    {
                        M_HoldingInfo info = list[i];
                        TradeInterface.Zenvovel.DataVO.HoldingInfo hInfo = new TradeInterface.Zenvovel.DataVO.HoldingInfo();
                        MarketAndeComm mac = GetMarketAndeComm(info.CommodityID);
                        hInfo.MarketID = mac.marketID;
                        hInfo.CommodityID = mac.commodityID;
                        hInfo.CustomerID = info.CustomerID;
                        hInfo.BuyHolding = info.BuyHolding;
                        hInfo.SellHolding = info.SellHolding;
                        hInfo.BuyVHolding = info.BuyVHolding;
                        hInfo.SellVHolding = info.SellVHolding;
                        hInfo.BuyAverage = info.BuyAverage;
                        hInfo.SellAverage = info.SellAverage;
                        hInfo.GOQuantity = info.GOQuantity;
                        hInfo.FloatingLP = info.FloatingLP;
                        hInfo.Bail = info.Bail;
                        hInfo.NewPriceLP = info.NewPriceLP;
                        hInfo.LPRadio = info.LPRadio;
                        hInfo.MarketValue = info.MarketValue;
                        result.HoldingInfoList.Add(hInfo);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Quote snapshot with five bid and five offer levels. Like the other queries, the combined
        /// ID is split into market and commodity parts.
        /// </summary>
        public TradeInterface.Zenvovel.DataVO.CommDataQueryResponseVO CommDataQuery(TradeInterface.Zenvovel.DataVO.CommDataQueryRequestVO req)
        {
            TradeInterface.Zenvovel.DataVO.CommDataQueryResponseVO result = new TradeInterface.Zenvovel.DataVO.CommDataQueryResponseVO();
            CommDataQueryReqVO request = new CommDataQueryReqVO();
            request.UserID = req.UserID;
            request.CommodityID = GetCommodityID(req.MarketID, req.CommodityID);
            request.SessionID = sessionID;
            CommDataQueryRepVO r = (CommDataQueryRepVO)com.commuteBYVO(request);
            if (r != null)
            {
                result.RetCode = r.Result.RetCode;
                result.RetMessage = r.Result.RetMessage;
                List<M_CommData> list = r.ResultList.CommDataList;
                if (list != null && list.Count > 0)
                {
                    if (result.CommDataList == null)
                        result.CommDataList = new List<TradeInterface.Zenvovel.DataVO.CommData>();
                    for (int i = 0; i < list.Count; i++)
                    {
                        M_CommData data = list[i];
                        TradeInterface.Zenvovel.DataVO.CommData datavo = new TradeInterface.Zenvovel.DataVO.CommData();
                        MarketAndeComm mac = GetMarketAndeComm(data.CommodityID);
                        datavo.MarketID = mac.marketID;
                        datavo.CommodityID = mac.commodityID;
                        datavo.CommodityName = data.CommodityName;
                        datavo.DeliveryDate = data.DeliveryDate;
                        datavo.PrevClear = data.PrevClear;
                        datavo.Bid = data.Bid;
                        datavo.BidVol = data.BidVol;
                        datavo.Offer = data.Offer;
                        datavo.OfferVol = data.OfferVol;
                        datavo.High = data.High;
                        datavo.Low = data.Low;
                        datavo.Last = data.Last;
                        datavo.Avg = data.Avg;
                        datavo.Change = data.Change;
                        datavo.VolToday = data.VolToday;
                        datavo.TTOpen = data.TTOpen;
                        datavo.BPrice1 = data.BPrice1;
                        datavo.BPrice2 = data.BPrice2;
                        datavo.BPrice3 = data.BPrice3;
                        datavo.BPrice4 = data.BPrice4;
                        datavo.BPrice5 = data.BPrice5;
                        datavo.SPrice1 = data.SPrice1;
                        datavo.SPrice2 = data.SPrice2;
                        datavo.SPrice3 = data.SPrice3;
                        datavo.SPrice4 = data.SPrice4;
                        datavo.SPrice5 = data.SPrice5;
                        datavo.BValue1 = data.BValue1;
                        datavo.BValue2 = data.BValue2;
                        datavo.BValue3 = data.BValue3;
                        datavo.BValue4 = data.BValue4;
                        datavo.BValue5 = data.BValue5;
                        datavo.SValue1 = data.SValue1;
                        datavo.SValue2 = data.SValue2;
                        datavo.SValue3 = data.SValue3;
                        datavo.SValue4 = data.SValue4;
                        datavo.SValue5 = data.SValue5;
                        datavo.Count = data.Count;
                        result.CommDataList.Add(datavo);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Unlike the other queries, market and commodity IDs are copied as the server sends them,
        /// without splitting.
        /// </summary>
        public TradeInterface.Zenvovel.DataVO.CommodityQueryResponseVO CommodityQuery(TradeInterface.Zenvovel.DataVO.CommodityQueryRequestVO req)
        {
            TradeInterface.Zenvovel.DataVO.CommodityQueryResponseVO result = new TradeInterface.Zenvovel.DataVO.CommodityQueryResponseVO();
            CommodityQueryReqVO request = new CommodityQueryReqVO();
            request.UserID = req.UserID;
            request.CommodityID = GetCommodityID(req.MarketID, req.CommodityID);
            request.SessionID = sessionID;
            CommodityQueryRepVO r = (CommodityQueryRepVO)com.commuteBYVO(request);
            if (r != null)
            {
                result.RetCode = r.Result.RetCode;
                result.RetMessage = r.Result.RetMessage;
                List<M_CommodityInfo> list = r.ResultList.CommodityList;
                if (list != null && list.Count > 0)
                {
                    if (result.CommodityInfoList == null)
                        result.CommodityInfoList = new List<TradeInterface.Zenvovel.DataVO.CommodityInfo>();
                    for (int i = 0; i < list.Count; i++)
                    {
                        M_CommodityInfo data = list[i];
                        TradeInterface.Zenvovel.DataVO.CommodityInfo info = new TradeInterface.Zenvovel.DataVO.CommodityInfo();
                        info.MarketID = data.MarketID;
                        info.CommodityID = data.CommodityID;
                        info.CommodityName = data.CommodityName;
                        info.DeliveryDate = data.DeliveryDate;
                        info.Status = data.Status;
                        info.CtrtSize = data.CtrtSize;
                        info.Spread = data.Spread;
                        info.SpreadUp = data.SpreadUp;
                        info.SpreadDown = data.SpreadDown;
                        info.MarginType = data.MarginType;
                        info.BMargin = data.BMargin;
                        info.SMargin = data.SMargin;
                        info.BMargin_g = data.BMargin_g;
                        info.SMargin_g = data.SMargin_g;
                        info.PrevClear = data.PrevClear;
                        info.CommType = data.CommType;
                        info.BOpenComm = data.BOpenComm;
                        info.SOpenComm = data.SOpenComm;
                        info.BTHHComm = data.BTHHComm;
                        info.STHHComm = data.STHHComm;
                        info.BTTHComm = data.BTTHComm;
                        info.STTHComm = data.STTHComm;
                        info.BFTComm = data.BFTComm;
                        info.SFTComm = data.SFTComm;
                        info.DeliveryCommType = data.DeliveryCommType;
                        info.DeliveryBComm = data.DeliveryBComm;
                        info.DeliverySComm = data.DeliverySComm;
                        info.VarietyID = data.VarietyID;
                        info.TradeMode = data.TradeMode;
                        info.MinQty = data.MinQty;
                        result.CommodityInfoList.Add(info);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Market rows are copied field by field. The request's MarketID passes through without the
        /// two-character check GetCommodityID applies.
        /// </summary>
        public TradeInterface.Zenvovel.DataVO.MarketQueryResponseVO MarketQuery(TradeInterface.Zenvovel.DataVO.MarketQueryRequestVO req)
        {
            TradeInterface.Zenvovel.DataVO.MarketQueryResponseVO result = new TradeInterface.Zenvovel.DataVO.MarketQueryResponseVO();
            MarketQueryReqVO request = new MarketQueryReqVO();
            request.UserID = req.UserID;
            request.MarketID = req.MarketID;
            request.SessionID = sessionID;
            MarketQueryRepVO r = (MarketQueryRepVO)com.commuteBYVO(request);
            if (r != null)
            {
                result.RetCode = r.Result.RetCode;
                result.RetMessage = r.Result.RetMessage;
                List<M_MarkeInfo> list = r.ResultList.MarkeInfoList;
                if (list != null && list.Count > 0)
                {
                    if (result.MarkeInfoList == null)
                        result.MarkeInfoList = new List<TradeInterface.Zenvovel.DataVO.MarkeInfo>();
                    for (int i = 0; i < list.Count; i++)
                    {
                        M_MarkeInfo info = list[i];
                        TradeInterface.Zenvovel.DataVO.MarkeInfo mInfo = new TradeInterface.Zenvovel.DataVO.MarkeInfo();
                        mInfo.MarketID = info.MarketID;
                        mInfo.MarketName = info.MarketName;
                        mInfo.Status = info.Status;
                        mInfo.FirmID = info.FirmID;
                        mInfo.MarginType = info.MarginType;
                        mInfo.ShortName = info.ShortName;
                        result.MarkeInfoList.Add(mInfo);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Only each variety ID is copied into the result.
        /// </summary>
        public TradeInterface.Zenvovel.DataVO.FirmbreedQueryResponseVO FirmbreedQuery(string userID)
        {
            TradeInterface.Zenvovel.DataVO.FirmbreedQueryResponseVO result = new TradeInterface.Zenvovel.DataVO.FirmbreedQueryResponseVO();
            FirmBreedReqVO request = new FirmBreedReqVO();
            request.UserID = userID;
            request.SessionID = sessionID;
            FirmBreedRepVO r = (FirmBreedRepVO)com.commuteBYVO(request);
            if (r != null)
            {
                result.RetCode = r.Result.RetCode;
                result.RetMessage = r.Result.RetMessage;
                List<F_FirmBreedInfo> list = r.ResultList.FirmBreedInfoList;
                if (list != null && list.Count > 0)
                {
                    if (result.FirmBreedInfoList == null)
                        result.FirmBreedInfoList = new List<TradeInterface.Zenvovel.DataVO.FirmBreedInfo>();
                    for (int i = 0; i < list.Count; i++)
                    {
                        F_FirmBreedInfo info = list[i];
                        TradeInterface.Zenvovel.DataVO.FirmBreedInfo fInfo = new TradeInterface.Zenvovel.DataVO.FirmBreedInfo();
                        fInfo.VarietyID = info.VarietytID;
                        result.FirmBreedInfoList.Add(fInfo);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Copies the investor's account, bank, ID number, name and phone from the single result.
        /// </summary>
        public TradeInterface.Zenvovel.DataVO.InvestorInfoResponseVO GetInvestorInfo(string userID)
        {
            TradeInterface.Zenvovel.DataVO.InvestorInfoResponseVO result = new TradeInterface.Zenvovel.DataVO.InvestorInfoResponseVO();
            InvestorInfoReqVO request = new InvestorInfoReqVO();
            request.UserID = userID;
            request.SessionID = sessionID;
            InvestorInfoRepVO r = (InvestorInfoRepVO)com.commuteBYVO(request);
            if (r != null)
            {
                result.RetCode = r.Result.RetCode;
                result.RetMessage = r.Result.RetMessage;
                result.Account = r.Result.Account;
                result.Bank = r.Result.Bank;
                result.IDNum = r.Result.IDNum;
                result.Name = r.Result.Name;
                result.Phone = r.Result.Phone;
            }
            return result;
        }
        #endregion
        #region 内部使用转换函数
        /// <summary>
        /// Joins a two-character market ID and a commodity ID; any other market length, or null,
        /// becomes "99". For example, ("01", "ABC") gives "01ABC" and (null, "ABC") gives "99ABC".
        /// An empty or null commodity gives the empty string, whatever the market.
        /// </summary>
        private string GetCommodityID(string marketID, string commodityID)
        {
            string result = string.Empty;
            if (marketID == null || marketID.Length != 2)
                marketID = "99";
            if (commodityID != null && commodityID.Length > 0)
            {
                result = marketID + commodityID;
            }
            return result;
        }
        /// <summary>
        /// Inverse of GetCommodityID. "01ABC" splits into "01" and "ABC". IDs of two characters or
        /// fewer, or null, return a fresh MarketAndeComm with neither part set.
        /// </summary>
        private MarketAndeComm GetMarketAndeComm(string commodityID)
        {
            MarketAndeComm mac = new MarketAndeComm();
            if (commodityID != null && commodityID.Length > 2)
            {
                mac.marketID = commodityID.Substring(0, 2);
                mac.commodityID = commodityID.Substring(2);
            }
            return mac;
        }

        #endregion

        /// <summary>
        /// Rows are appended to the oppInfoList already held by the response object, with Code,
        /// Type and Qty copied as received.
        /// </summary>
        public TradeInterface.Zenvovel.DataVO.OppInfoQueryResponseVO OppInfoQuery(TradeInterface.Zenvovel.DataVO.OppInfoQueryRequestVO req)
        {
            TradeInterface.Zenvovel.DataVO.OppInfoQueryResponseVO result = new TradeInterface.Zenvovel.DataVO.OppInfoQueryResponseVO();
            OppInfoQueryReqVO request = new OppInfoQueryReqVO();
            request.UserID = req.UserID;
            request.TraderID = req.TradeID;
            request.CustomerID = req.CustomerID;
            // Passing an empty market always applies the "99" prefix, so "ABC" is sent as "99ABC".
            // An empty commodity is sent as the empty string.
            request.CommodityID = GetCommodityID("", req.CommodityID);
            request.BuySell = req.BuySell;
            request.SessionID = sessionID;
            request.Price = req.Price;
            request.Quantity = req.Quantity;
            OppInfoQueryRepVO r = (OppInfoQueryRepVO)com.commuteBYVO(request);
            if (r != null)
            {
                result.RetCode = r.Result.RetCode;
                result.RetMessage = r.Result.Message;
                List<M_OppInfo> list = r.ResultList.OppInfoList;
                if (list != null)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        M_OppInfo info = list[i];
                        TradeInterface.Zenvovel.DataVO.OppInfo oInfo ;
                        oInfo=new TradeInterface.Zenvovel.DataVO.OppInfo();
                        oInfo.Code = info.Code;
                        oInfo.Type = info.Type;
                        oInfo.Qty = info.Qty;
                        result.oppInfoList.Add(oInfo);
                    }
                }
            }
            return result;
        }
    }
}
