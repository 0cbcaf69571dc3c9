// Stands in for MarkupConverter (MarkupConverter1.ConvertRtfToHtml): a small RTF reader that keeps
// the text, paragraphs, line breaks, bold and italic, drops tables/destinations, and writes HTML.
using System;
using System.Collections.Generic;
using System.Text;

namespace MarkupConverter
{
    public class MarkupConverter1
    {
        private static readonly HashSet<string> SkippedDestinations = new HashSet<string> {
            "fonttbl", "colortbl", "stylesheet", "info", "pict", "header", "headerl", "headerr", "headerf",
            "footer", "footerl", "footerr", "footerf", "listtable", "listoverridetable", "rsidtbl", "generator",
            "xmlnstbl", "themedata", "colorschememapping", "latentstyles", "datastore", "fldinst", "object",
            "objdata", "filetbl", "revtbl", "pgdsctbl", "nonshppict", "footnote", "bkmkstart", "bkmkend" };

        private class State { public bool Skip, Bold, Italic; public int Uc = 1; public State Copy() { return (State)MemberwiseClone(); } }

        public string ConvertRtfToHtml(string rtfText)
        {
            rtfText = rtfText ?? "";
            if (!rtfText.TrimStart().StartsWith("{\\rtf", StringComparison.Ordinal))
                return "<html><body>" + Encode(rtfText).Replace("\r\n", "\n").Replace("\n", "<br/>") + "</body></html>";

            StringBuilder html = new StringBuilder("<html><body>");
            StringBuilder para = new StringBuilder();
            Stack<State> stack = new Stack<State>();
            State st = new State();
            bool openB = false, openI = false;
            int skipChars = 0;
            Encoding enc = Latin1();

            Action closeTags = () => { if (openI) para.Append("</i>"); if (openB) para.Append("</b>"); openB = openI = false; };
            Action<string> emit = s =>
            {
                if (st.Skip) return;
                if (skipChars > 0) { skipChars--; return; }
                if (openB != st.Bold || openI != st.Italic)
                {
                    closeTags();
                    if (st.Bold) para.Append("<b>");
                    if (st.Italic) para.Append("<i>");
                    openB = st.Bold; openI = st.Italic;
                }
                para.Append(s);
            };
            Action endPara = () => { closeTags(); html.Append("<p>").Append(para.Length == 0 ? "&nbsp;" : para.ToString()).Append("</p>"); para.Clear(); };

            for (int i = 0; i < rtfText.Length; i++)
            {
                char c = rtfText[i];
                if (c == '{') { stack.Push(st); st = st.Copy(); continue; }
                if (c == '}') { if (stack.Count > 0) st = stack.Pop(); continue; }
                if (c == '\r' || c == '\n') continue;
                if (c != '\\') { emit(Encode(c.ToString())); continue; }
                if (++i >= rtfText.Length) break;
                c = rtfText[i];
                if (c == '\\' || c == '{' || c == '}') { emit(Encode(c.ToString())); continue; }
                if (c == '*') { st.Skip = true; continue; }
                if (c == '~') { emit("&nbsp;"); continue; }
                if (c == '_') { emit("-"); continue; }
                if (c == '\r' || c == '\n') { if (!st.Skip) endPara(); continue; }
                if (c == '\'')
                {
                    if (i + 2 < rtfText.Length && int.TryParse(rtfText.Substring(i + 1, 2), System.Globalization.NumberStyles.HexNumber, null, out int b))
                        emit(Encode(enc.GetString(new[] { (byte)b })));
                    i += 2;
                    continue;
                }
                if (!char.IsLetter(c)) continue;            // other control symbols (\-, \|, ...) carry no text
                int start = i;
                while (i < rtfText.Length && char.IsLetter(rtfText[i])) i++;
                string word = rtfText.Substring(start, i - start);
                int numStart = i;
                if (i < rtfText.Length && rtfText[i] == '-') i++;
                while (i < rtfText.Length && char.IsDigit(rtfText[i])) i++;
                bool hasNum = int.TryParse(rtfText.Substring(numStart, i - numStart), out int num);
                if (!(i < rtfText.Length && rtfText[i] == ' ')) i--;   // a space ends the word and is eaten

                if (SkippedDestinations.Contains(word)) { st.Skip = true; continue; }
                if (st.Skip) continue;
                switch (word)
                {
                    case "par": endPara(); break;
                    case "line": emit("<br/>"); break;
                    case "tab": emit("&emsp;"); break;
                    case "b": st.Bold = !hasNum || num != 0; break;
                    case "i": st.Italic = !hasNum || num != 0; break;
                    case "plain": st.Bold = st.Italic = false; break;
                    case "uc": st.Uc = hasNum ? num : 1; break;
                    case "u": emit(Encode(((char)(num < 0 ? num + 65536 : num)).ToString())); skipChars = st.Uc; break;
                    case "ansicpg": try { enc = Encoding.GetEncoding(num); } catch (Exception) { } break;
                    case "emdash": emit("&mdash;"); break;
                    case "endash": emit("&ndash;"); break;
                    case "bullet": emit("&bull;"); break;
                    case "lquote": emit("&lsquo;"); break;
                    case "rquote": emit("&rsquo;"); break;
                    case "ldblquote": emit("&ldquo;"); break;
                    case "rdblquote": emit("&rdquo;"); break;
                }
            }
            if (para.Length > 0) endPara();
            return html.Append("</body></html>").ToString();
        }

        private static Encoding Latin1()
        {
            try { return Encoding.GetEncoding(1252); } catch (Exception) { return Encoding.GetEncoding(28591); }
        }

        private static string Encode(string s)
        {
            return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }
    }
}
