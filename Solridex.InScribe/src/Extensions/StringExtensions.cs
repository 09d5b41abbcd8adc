using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Solridex.InScribe.Extensions
{
    public static class StringExtensions
    {

        /// <summary>
        /// Returns the first non-empty string in the list. 
        /// If all strings passed in are null then null is returned.
        /// </summary>
        public static string Coalesce(params string[] args)
        {
            foreach (string arg in args)
            {
                if (!string.IsNullOrEmpty(arg))
                    return arg;
            }
            return null;
        }

        public static string Coalesce(this string first, params string[] args)
        {
            if (!string.IsNullOrEmpty(first))
                return first;

            foreach (string arg in args)
            {
                if (!string.IsNullOrEmpty(arg))
                    return arg;
            }
            return null;
        }

        /// <summary>
        /// Case-aware replace of every match. Scanning resumes after the inserted text, so a
        /// replacement that contains findString is not replaced again. An empty findString never
        /// ends the loop.
        /// </summary>
        static string Replace(
            this string originalString,
            string findString,
            string replaceString,
            StringComparison stringComparison)
        {
            bool done = false;
            string temp = originalString;
            int currentEndPoint = 0;

            while (!done)
            {
                currentEndPoint = temp.IndexOf(findString, currentEndPoint, stringComparison);
                if (currentEndPoint > -1)
                {
                    temp = temp.Remove(currentEndPoint, findString.Length);
                    temp = temp.Insert(currentEndPoint, replaceString);
                    currentEndPoint = currentEndPoint + replaceString.Length;
                }
                else
                {
                    done = true;
                }
            }

            return temp;
        }

        /// <summary>
        /// Without a BODY tag the input comes back unchanged, tags included; text before BODY is
        /// dropped.
        /// </summary>
        public static string StripHTML(this string startString)
        {
            int location = startString.IndexOf("<BODY", StringComparison.InvariantCultureIgnoreCase);
            string currentString = startString;

            if (location > -1)
            {
                //Cut it down to the <BODY> section.
                currentString = currentString.Substring(location);

                //Look for a </STYLE> section and remove it if found.
                //  AllowBulletLists = true causes a style section to be appended
                //  to the document in patient reports and other places. We don't want
                //  to render that section or it will appear as though it is part of the
                //  actual report.
                bool styleDone = false;
                while (!styleDone)
                {
                    //Get the start and end of a style section
                    int styleStart = currentString.IndexOf("<STYLE", StringComparison.InvariantCultureIgnoreCase);
                    int styleEnd = currentString.IndexOf("</STYLE>", StringComparison.InvariantCultureIgnoreCase);

                    // A style start with no later close ends the loop and leaves the rest of the
                    // style text in place.
                    if (styleEnd > styleStart && styleStart > -1 && styleEnd > -1)
                    {
                        //Remove from first < of style to first > of close style.
                        int removeCount = (styleEnd + 8) - styleStart;
                        currentString = currentString.Remove(styleStart, removeCount);
                    }
                    else
                    {
                        styleDone = true;
                    }
                }

                //Convert paragraph ends and <BR> into new lines
                currentString = Replace(currentString, "</P>", "\r\n", StringComparison.InvariantCultureIgnoreCase);
                currentString = Replace(currentString, "<BR>", "\r\n", StringComparison.InvariantCultureIgnoreCase);
                currentString = Replace(currentString, "&nbsp;", " ", StringComparison.InvariantCultureIgnoreCase);


                //Go through and keep slicing the HTML tags off of the string.
                bool done = false;
                while (!done)
                {
                    //Lets get the next <start and close end >.
                    //Remove all of that from the string.

                    int firstIndex = currentString.IndexOf("<");
                    int secondIndex = currentString.IndexOf(">");

                    // Stops at the first '>' that comes before a '<', so text after a stray '>'
                    // keeps its tags.
                    if (secondIndex > firstIndex && firstIndex > -1 && secondIndex > -1)
                    {
                        //Remove from the < to the > of the tag.
                        int removeCount = (secondIndex + 1) - firstIndex;
                        currentString = currentString.Remove(firstIndex, removeCount);
                    }
                    else
                    {
                        done = true;
                    }

                }//while !done

            }//if location > -1

            return currentString;
        }

        /// <summary>
        /// Removes, does not replace, characters not allowed in file names; a name made only of
        /// such characters comes back empty.
        /// </summary>
        public static string RemoveInvalidFileCharacters(this string value, bool includeSpace = false)
        {
            var invalidChars = Path.GetInvalidFileNameChars().Select(c => c.ToString()).ToList();
            if (includeSpace)
            {
                invalidChars.Add(" ");
            }

            foreach (var invalidChar in invalidChars)
            {
                value = value.Replace(invalidChar, "");
            }
            return value;
        }
    }
}
