/*
 * Picks the address to connect to from a primary and a standby line file. Initialization reads
 * both files, keeping the primary lines first, then probes each address on the given port and
 * keeps the first one that answers. GainLine returns that choice and is meaningful only after
 * Initialization has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace PreventAttack
{
    /// <summary>
    /// 主备线路选择：线路文件每行一个地址，先主后备，取第一个能连通的地址
    /// </summary>
    public class ChooseLine
    {
        private string line = null;

        /// <summary>
        /// 读取主、备线路文件，并检测一次线路
        /// </summary>
        public void Initialization(string file, string standbyFile, int port)
        {
            // Primary lines come before standby ones, so a reachable primary always wins.
            List<string> lines = new List<string>();
            lines.AddRange(ReadLines(file));
            lines.AddRange(ReadLines(standbyFile));
            // 都不通时仍用第一个地址
            line = lines.Count > 0 ? lines[0] : null;
            // Each probe can take up to a second, so three unreachable lines before a good one
            // delay start-up by about three seconds.
            foreach (string ip in lines)
            {
                if (CanConnect(ip, port))
                {
                    line = ip;
                    break;
                }
            }
        }

        /// <summary>
        /// 返回选中的线路地址
        /// </summary>
        public string GainLine()
        {
            // This is null before Initialization or when both files are missing or blank.
            return line;
        }

        private static List<string> ReadLines(string file)
        {
            List<string> lines = new List<string>();
            // A missing file contributes no lines. Blank lines are dropped and the rest are
            // trimmed.
            if (File.Exists(file))
            {
                foreach (string s in File.ReadAllLines(file))
                {
                    if (s.Trim().Length > 0)
                    {
                        lines.Add(s.Trim());
                    }
                }
            }
            return lines;
        }

        private static bool CanConnect(string ip, int port)
        {
            using (TcpClient client = new TcpClient())
            {
                try
                {
                    // Wait returns false after 1000 ms without a connection. A refused connection
                    // throws instead and is caught below.
                    return client.ConnectAsync(ip, port).Wait(1000) && client.Connected;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
    }
}
