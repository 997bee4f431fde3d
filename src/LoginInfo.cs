/*
 * Holds the logon settings as mutable statics with defaults, which Load overwrites from the root
 * elements of the XML settings file. ClientIP, AccID and Servers are never set by Load and keep
 * whatever value they have.
 */
using System;
using System.IO;
using System.Xml.Linq;

/// <summary>
/// The logon settings, read from data/settings.xml at start, and what the logon brings back.
/// </summary>
public static class LoginInfo
{
    public static uint GameVersion = 1;
    public static string ServerHost = "localhost";
    public static int ServerPort = 7000;
    public static string Account = string.Empty;
    public static string Password = string.Empty;
    public static int ZoneID;
    public static string ClientIP = string.Empty;
    public static uint AccID;
    public static ServerInfo[] Servers = new ServerInfo[0];

    public static void Load(string path)
    {
        XElement root = XDocument.Load(path).Root;
        // A missing element keeps the current value, but text that isn't a number makes Parse
        // throw a FormatException, and the fields after it are left unread.
        GameVersion = uint.Parse((string)root.Element("GameVersion") ?? GameVersion.ToString());
        ServerHost = (string)root.Element("ServerHost") ?? ServerHost;
        ServerPort = int.Parse((string)root.Element("ServerPort") ?? ServerPort.ToString());
        Account = (string)root.Element("Account") ?? Account;
        Password = (string)root.Element("Password") ?? Password;
        // Unlike the other fields, a missing ZoneID resets it to 0 rather than keeping its current
        // value.
        ZoneID = int.Parse((string)root.Element("ZoneID") ?? "0");
    }
}
