// Stand-in for one networked SiO I/O controller (the device), for runs and tests without hardware.
// It listens on a loopback address and port, answers the ASCII commands IoT-Monitor sends, keeps
// 16 inputs and 16 outputs, takes input changes from its standard input and prints each output
// change to its standard output.
//
//   mono SiOController.exe ADDRESS PORT MAC MODEL NAME VERSION
//   mono SiOController.exe 127.0.0.2 40001 02-00-00-01-00-02 SIOT Line2 V1.00
//
// MAC: 12 hex digits, with or without hyphens. MODEL: the 4 letters of the @R19 reply.
// Standard input: "in N on", "in N off" (N = 1..16, as the program's numbers), "busy on",
// "busy off" (@R10 answers "01" instead of "00"), "status", "quit".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SiOController
{
    class Program
    {
        // Length in characters of the name field of @R17: the '*' run of Common.sNameCommand.
        const int NAME_LENGTH = 20;

        static readonly object m_Lock = new object();
        static bool[] m_In = new bool[16];
        static bool[] m_Out = new bool[16];
        static bool m_Busy = false;
        static string m_Mac, m_Model, m_Name, m_Version, m_Address;

        static int Main(string[] args)
        {
            if (args.Length < 6)
            {
                Console.Error.WriteLine("usage: mono SiOController.exe ADDRESS PORT MAC MODEL NAME VERSION");
                return 2;
            }
            m_Address = args[0];
            m_Mac = args[2].Replace("-", "").ToUpper();
            m_Model = args[3];
            m_Name = args[4];
            m_Version = args[5];

            TcpListener listener = new TcpListener(IPAddress.Parse(m_Address), int.Parse(args[1]));
            listener.Start();
            Console.WriteLine("listening " + m_Address + ":" + args[1] + " MAC " + m_Mac);

            Thread accept = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            });
            accept.IsBackground = true;
            accept.Start();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] w = line.Trim().ToLower().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0)
                {
                    continue;
                }
                if (w[0] == "quit")
                {
                    return 0;
                }
                lock (m_Lock)
                {
                    if (w[0] == "in" && w.Length == 3 && int.TryParse(w[1], out int n) && 1 <= n && n <= 16)
                    {
                        m_In[n - 1] = (w[2] == "on");
                        Console.WriteLine("in " + n + " " + (m_In[n - 1] ? "on" : "off"));
                    }
                    else if (w[0] == "busy" && w.Length == 2)
                    {
                        m_Busy = (w[1] == "on");
                        Console.WriteLine("busy " + (m_Busy ? "on" : "off"));
                    }
                    else if (w[0] == "status")
                    {
                        Console.WriteLine("in  " + Bits(m_In) + "\nout " + Bits(m_Out));
                    }
                    else
                    {
                        Console.WriteLine("? in N on|off, busy on|off, status, quit");
                    }
                }
            }
            // Without standard input (started in the background) the device keeps running.
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        static string Bits(bool[] b)
        {
            return string.Concat(b.Select(x => x ? "1" : "0"));
        }

        /// <summary>
        /// 4 hex digits, each one 4 lamps with the lowest lamp in the lowest bit.
        /// </summary>
        static string ToHex(bool[] b)
        {
            StringBuilder sb = new StringBuilder();
            for (int d = 0; d < 4; d++)
            {
                int v = 0;
                for (int j = 0; j < 4; j++)
                {
                    if (b[d * 4 + j])
                    {
                        v |= 1 << j;
                    }
                }
                sb.Append(v.ToString("X1"));
            }
            return sb.ToString();
        }

        static void Serve(TcpClient client)
        {
            try
            {
                NetworkStream ns = client.GetStream();
                List<byte> buf = new List<byte>();
                byte[] data = new byte[1024];
                int size;
                while ((size = ns.Read(data, 0, data.Length)) > 0)
                {
                    buf.AddRange(data.Take(size));
                    int lf;
                    while ((lf = buf.IndexOf((byte)'\n')) >= 0)
                    {
                        string cmd = Encoding.ASCII.GetString(buf.Take(lf).ToArray()).TrimEnd('\r');
                        buf.RemoveRange(0, lf + 1);
                        byte[] reply = Answer(cmd);
                        ns.Write(reply, 0, reply.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("connection: " + ex.Message);
            }
            finally
            {
                client.Close();
            }
        }

        static byte[] Answer(string cmd)
        {
            string head = cmd.Length >= 4 ? cmd.Substring(0, 4) : cmd;
            lock (m_Lock)
            {
                switch (head)
                {
                    case "@R01":
                        return Ascii("@R01" + ToHex(m_In) + ToHex(m_Out));
                    case "@W03":
                        string hex = cmd.Substring(4);
                        for (int d = 0; d < 4 && d < hex.Length; d++)
                        {
                            int v = Convert.ToInt32(hex[d].ToString(), 16);
                            for (int j = 0; j < 4; j++)
                            {
                                bool on = (v & (1 << j)) != 0;
                                if (m_Out[d * 4 + j] != on)
                                {
                                    m_Out[d * 4 + j] = on;
                                    Console.WriteLine("out " + (d * 4 + j + 1) + " " + (on ? "on" : "off"));
                                }
                            }
                        }
                        return Ascii(cmd);
                    case "@R05":
                        return Ascii("@R05" + m_Address);
                    case "@R10":
                        return Ascii("@R10" + (m_Busy ? "01" : "00"));
                    case "@R15":
                        return Ascii("@R1500");
                    case "@R16":
                        return Ascii("@R16" + m_Mac);
                    case "@R17":
                        // "@R17" + the name in UTF-16LE padded with NULs to NAME_LENGTH characters + "\r\n".
                        string name = m_Name.Length > NAME_LENGTH ? m_Name.Substring(0, NAME_LENGTH) : m_Name.PadRight(NAME_LENGTH, '\0');
                        return Encoding.ASCII.GetBytes("@R17").Concat(Encoding.Unicode.GetBytes(name)).Concat(Encoding.ASCII.GetBytes("\r\n")).ToArray();
                    case "@R19":
                        return Ascii("@R19" + m_Model + m_Version);
                    default:
                        return Ascii(cmd);
                }
            }
        }

        static byte[] Ascii(string s)
        {
            return Encoding.ASCII.GetBytes(s + "\r\n");
        }
    }
}
