// 交易服务器替身的控制台入口：代替交易所的交易服务器。用法：mono TradeServer.exe PORT DATAFILE
using System;
using System.Threading;

namespace TradeServer
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("交易服务器替身（代替交易所的交易服务器），仅供开发与测试使用。");
            int port = args.Length > 0 ? int.Parse(args[0]) : 16935;
            string dataFile = args.Length > 1 ? args[1] : "TradeServerData.xml";
            new Server().Start(port, dataFile);
            Console.WriteLine("http://127.0.0.1:" + port + Server.TradePath + "  数据：" + dataFile);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
