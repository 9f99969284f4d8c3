using System.Text;

namespace SelroLia.Licensing.Common.Utils
{
    /// <summary>
    /// Helpers for building command lines whose arguments parse back to the same strings in a .NET
    /// program's args array.
    /// </summary>
    public static class ArgumentUtils
    {
        /// <summary>
        /// Always wraps the argument in quotes. Backslashes only need escaping when they come right
        /// before a quote, so they are counted and written out once the next character is known.
        /// </summary>
        private static void QuoteArg(StringBuilder sb, string arg)
        {
            sb.Append('"');

            var c = 0;

            foreach (var ch in arg)
            {
                if (ch == '\\')
                {
                    c++;
                }
                else if (ch == '\"')
                {
                    // A run of backslashes before a quote is doubled and the quote is escaped. For
                    // example, a\" becomes a\\\" so the program reads back a\".
                    sb.Append('\\', c * 2);
                    sb.Append("\\\"");
                    c = 0;
                }
                else
                {
                    // Backslashes that are not followed by a quote stay literal and are copied
                    // unchanged.
                    if (c != 0)
                    {
                        sb.Append('\\', c);
                        c = 0;
                    }

                    sb.Append(ch);
                }
            }

            // The trailing run is written here and again below, so it is doubled in total.
            // Otherwise the closing quote would be read as an escaped quote.
            if (c > 0)
            {
                sb.Append('\\', c);
            }

            sb.Append('\\', c);
            sb.Append('\"');
        }

        #region Quotting

        /// <summary>
        /// Quotes the single argument, according to .NET application rules for parsing to the args C# array.
        /// </summary>
        /// <param name="arg">The argument to be processed.</param>
        /// <returns>Processed <paramref name="arg"/>.</returns>
        public static string QuoteArg(string arg)
        {
            // An empty argument must become "" or it would disappear from the command line.
            if (arg.Length == 0)
            {
                return "\"\"";
            }

            // Arguments with no whitespace and no quote are returned unquoted. The caller gets the
            // input back unchanged.
            if (arg.IndexOfAny(new[] { ' ', '\t', '\r', '\n', '\"' }) < 0)
            {
                return arg;
            }

            var sb = new StringBuilder();

            QuoteArg(sb, arg);

            return sb.ToString();
        }

        /// <summary>
        /// Quotes the arguments, according to .NET application rules for parsing to the args C# array.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>Collection of processed arguments that are separated with space.</returns>
        public static string QuoteArgs(params string[] args)
        {
            if (args.Length == 0)
            {
                return string.Empty;
            }

            // A single argument goes through the public overload, so it may stay unquoted. With
            // several arguments every one is quoted, even when it has no whitespace.
            if (args.Length == 1)
            {
                return QuoteArg(args[0]);
            }

            var sb = new StringBuilder();

            foreach (var arg in args)
            {
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }

                QuoteArg(sb, arg);
            }

            return sb.ToString();
        }

        #endregion
    }
}
