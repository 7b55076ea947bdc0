/*
 * Truncates link names longer than 1024 characters to their first 1024 characters. The shortened
 * link is saved and marked modified, and an informational issue records how many characters were
 * cut. The issue has no fix attached, because the change is already made by the time it is
 * reported.
 */
using System;
using System.Collections.Generic;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Model;

namespace WelreLio.Client.Integrity.Checks
{
    sealed class LinkNameLengthCheck : IntegrityCheck<Link>
    {
        public override void Check(IntegrityCheckContext context,Link link)
        {
            bool changed=false;
            string originalName=link.Name;
            // Null, empty and whitespace-only names are skipped. A name of exactly 1024 characters
            // is left as is.
            if(!string.IsNullOrWhiteSpace(link.Name)&&link.Name.Length>1024)
            {
                LinkNameLengthCheck.Logger.Warn(LogMessage.Format(LinkNameLengthCheck.Decode("<\u001E\u0010î¬ýûÌÍ\u008FÓÅ§®·½\u0093Ç","O\u0094¹Ò¬-¥ëÊ\u000C\u0002¶¦")
                    +string.Format("{0}",1024)
                    +LinkNameLengthCheck.Decode("Û`bpj~EYQI1gp\u0003,\u000C\u0001\u001E\u0013ïï¡¶ÑÍÅÙð¤ýî","")
                    +string.Format("{0}",link.Id)
                    +LinkNameLengthCheck.Decode("\u0013","©jÚNY*\\Ra<WeÍ"),Array.Empty<object>()),22);
                // Remove(1024) drops everything from index 1024 on, keeping characters 0 through
                // 1023.
                link.Name=link.Name.Remove(1024);
                changed=true;
            }
            if(changed)
            {
                context.Repository.Save(link,true,true,false);
                context.ChangeTracker.MarkModified(new Guid[]
                {
                    link.Id
                });
            }
            if(changed)
            {
                List<IntegrityIssue> issues=context.Issues;
                IntegrityIssue issue=new IntegrityIssue();
                issue.Description=Localization.GetText(LinkNameLengthCheck.Decode("","ì\u001CäQHHµùH"),0,false);
                // The parameter is the number of characters removed. A 1500-character name reports
                // 476.
                issue.Resolution=Localization.GetText(LinkNameLengthCheck.Decode("?ãýñÞðÑÉÔÈ¨¼¶ø\u0089\u0096\u0082\u009F\u0094dlC\u007FsOeST%\u000B!;;'\u000F\u0002\u001B\rïýàòÍÇ",""),new string[]
                {
                    (originalName.Length-1024).ToString()
                });
                issue.Entity=link;
                issues.Add(issue);
            }
        }

        static string Decode(string text,string key)
        {
            // A key shorter than four characters returns the text unchanged instead of indexing
            // past its end.
            if(key.Length<4) return text;
            char seed=(char)(key[0]+key[1]+key[2]+key[3]);
            char[] chars=text.ToCharArray();
            for(int i=0;i<chars.Length;i++)
            {
                chars[i]=(char)(chars[i]^(seed+i*7)%255);
            }
            return new string(chars);
        }

        static readonly ILogger Logger = LogManager.GetLogger(LinkNameLengthCheck.Decode("Epzd_UR,g\u00138,\0B7\u001BõéÆøéÁÌÀÐ´¾à\u0081½\u0090\u0081\u0082ÖLn`~RBGT|^2,\u001D5\u0016\u000C\u0017\u0005\u0017ñõÇûÒÃ","Ö\u0097ÎÓü¨Å\u008E"));
    }
}
