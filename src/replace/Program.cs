/*
 * Replaces text either in files or in a user environment variable, chosen from the command-line
 * arguments. Main sends three arguments, or four whose last has no v, to ReplaceFiles, which
 * resolves a file, a directory or a wildcard name into files and hands each to ReplaceFile. Four
 * arguments with a v in the last go to ReplaceVariable instead. Both paths end in ReplaceText,
 * which builds one regular expression from the search text and the option letters, tested by
 * substring so that /irv and irv mean the same.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;

namespace replace
{
    class Program
    {
        static void Main(string[] args)
        {
            // The later branches need three or four arguments, so after the usage text nothing
            // else runs, and any other argument count does no replacement at all.
            if (args.Length == 0 || (args.Length == 1 && (args[0] == "/?" || args[0] == "?" || args[0] == "-?")))
            {
                Console.WriteLine("replace 命令行工具");
                Console.WriteLine("作者：author@mail.example");
                Console.WriteLine("CSDN：http://blog.example/toolauthor");
                Console.WriteLine("用途：在很多需要动态更改某些软件的配置文件时非常有用");
                Console.WriteLine();
                Console.WriteLine();
                Console.WriteLine("replace 命令使用语法说明");
                Console.WriteLine("  replace [/?|?|-?]    显示帮助信息");
                Console.WriteLine("  replace [path/]filename search replace [/option]  替换文本文件中的字符串，支持通配符文件名");
                Console.WriteLine("  replace setname search replace [/option]  替换参数变量中的字符串");
                Console.WriteLine("/option参数说明：");
                Console.WriteLine("   i 区分大小写.  默认不区分");
                Console.WriteLine("   r 使用正则表达式查找文本。留空则使用纯文本替换");
                Console.WriteLine("   f 替换文件 默认");
                Console.WriteLine("   v 替换的是系统环境变量.和f不能同时出现");
                Console.WriteLine();
                Console.WriteLine("如: replace *.txt 查找字符串 替换字符串");
                Console.WriteLine("如: replace setname 查找字符串 替换字符串");
                Console.WriteLine("如: replace myinc/*.txt 查找字符串 替换字符串 /i");
                Console.WriteLine("如: replace setname 查找字符串 替换字符串 /irv");
            }
            if (args.Length == 3)
            {
                // Null options mean plain-text, case-insensitive matching in ReplaceText.
                ReplaceFiles(args[0], args[1], args[2], null);
            }
            if (args.Length == 4)
            {
                // A v anywhere in the option string selects the variable, so /iv also makes the
                // match on it case-sensitive.
                if (args[3].Contains("v"))
                {
                    ReplaceVariable(args[0], args[1], args[2], args[3]);
                }
                else
                {
                    ReplaceFiles(args[0], args[1], args[2], args[3]);
                }
            }
        }

        public static void ReplaceVariable(string variable, string search, string replace, string options)
        {
            // An unset variable is treated as empty, so the replacement runs on an empty string.
            string text = Environment.GetEnvironmentVariable(variable) ?? "";
            // The value is shown before and after the change in message boxes, and the method
            // waits until each box is closed.
            MessageBox.Show(text);
            text = ReplaceText(text, search, replace, options);
            // The first call changes the variable for the current process, the second keeps it for
            // the user after the tool exits.
            Environment.SetEnvironmentVariable(variable, text);
            Environment.SetEnvironmentVariable(variable, text, EnvironmentVariableTarget.User);
            text = Environment.GetEnvironmentVariable(variable);
            MessageBox.Show(text);
        }

        public static void ReplaceFiles(string path, string search, string replace,string options)
        {
            // An existing file or directory path is used as it is before any wildcard handling,
            // and a directory has only its top-level files processed.
            if (File.Exists(path))
            {
                ReplaceFile(path, search, replace, options);
                return;
            }
            if (Directory.Exists(path))
            {
                string[] files = Directory.GetFiles(path);
                foreach (var item in files)
                {
                    ReplaceFile(item, search, replace, options);
                }
                return;
            }
            int i = path.LastIndexOf("\\");
            if (i < 0)
            {
                i = path.LastIndexOf("/");
            }
            string dir, pattern;
            if (i > -1)
            {
                dir = path.Substring(0, i+1);
                pattern = path.Substring(dir.Length);
            }
            else
            {
                dir = Environment.CurrentDirectory;
                pattern = path;
            }
            // Dots are escaped first so the dots inside the classes added next are not escaped
            // again; *.txt becomes [^\.]*\.txt, which matches a.txt but not a.b.txt because the
            // wildcards stop at dots.
            pattern=pattern.Replace(".","\\.");
            pattern=pattern.Replace("?","[^\\.]?");
            pattern=pattern.Replace("*","[^\\.]*");
            // A missing directory ends the call without any message.
            if (!Directory.Exists(dir))
            {
                return ;
            }
            string[] files2 = Directory.GetFiles(dir);
            foreach (var item in files2)
            {
                // The pattern is anchored at both ends and is tested against the file name alone.
                if (Regex.IsMatch(Path.GetFileName(item), "^" + pattern + "$"))
                {
                    ReplaceFile(item, search, replace, options);
                }
            }
        }

        public static bool ReplaceFile(string filename, string search, string replace, string options)
        {
            // Only the first two bytes are checked for a byte order mark: FF FE selects
            // little-endian UTF-16, FE FF big-endian UTF-16 and EF BB UTF-8, while any other
            // start, or a file shorter than two bytes, keeps Encoding.Default.
            FileStream stream=File.OpenRead(filename);
            byte[] headers=new byte[2];
            Encoding encoding=Encoding.Default;
            if (stream.Read(headers,0,2)==2)
            {
                if (headers.SequenceEqual(new byte[2]{0xff,0xfe}))
                {
                    encoding=Encoding.Unicode;
                }
                if (headers.SequenceEqual(new byte[2] { 0xfe, 0xff }))
                {
                    encoding = Encoding.BigEndianUnicode;
                }
                if (headers.SequenceEqual(new byte[2] { 0xef, 0xbb }))
                {
                    encoding=Encoding.UTF8;
                } 
            }
            // The checking stream is closed before the file is read and rewritten in full, so the
            // write does not meet a handle this method still holds.
            stream.Close();
            string text=File.ReadAllText(filename,encoding);
            text=ReplaceText(text,search,replace,options);
            // The file is rewritten in the encoding it was read with.
            File.WriteAllText(filename,text,encoding);
            // Returns true whenever the method returns; failures to read or write surface as
            // exceptions.
            return true;
        }

        public static string ReplaceText(string text, string search, string replace, string options)
        {
            RegexOptions regexOptions=RegexOptions.None;
            // Without the r option, the search text is treated as plain text by escaping the
            // pattern characters, and the replacement is taken as it is.
            if (options == null || !options.Contains("r"))
            {
                // Backslashes are escaped first so the backslashes added by later steps are not
                // doubled; for example a.b(1) becomes a\.b\(1\).
                search = search.Replace("\\", "\\\\");
                search = search.Replace(".", "\\.");
                search = search.Replace("?", "\\?");
                search = search.Replace("*", "\\*");
                search = search.Replace("(", "\\(");
                search = search.Replace(")", "\\)");
                search = search.Replace("[", "\\[");
                search = search.Replace("]", "\\]");
                search = search.Replace("+", "\\+");
                search = search.Replace("{", "\\{");
                search = search.Replace("}", "\\}");
                search = search.Replace("^", "\\^");
                search = search.Replace("$", "\\$");
                search = search.Replace("|", "\\|");
                // Doubling $ keeps substitution tokens such as $1 in the replacement as literal
                // text.
                replace = replace.Replace("$", "$$");
            }
            // Matching ignores case unless the i option is given.
            if (options == null || !options.Contains("i"))
            {
                regexOptions|=RegexOptions.IgnoreCase;
            }
            // Every match in the text is replaced, not just the first.
            text=Regex.Replace(text,search,replace,regexOptions);
            return text;
        }
    }
}
