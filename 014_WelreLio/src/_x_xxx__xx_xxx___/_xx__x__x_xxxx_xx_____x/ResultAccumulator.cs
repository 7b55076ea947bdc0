using System.Collections.Generic;
using WelreLio._x_xxx__xx_xxx___.__x_x_x____x_x____xx_xx;
using WelreLio._x_xxx__xx_xxx___.ServiceResults;

namespace WelreLio._x_xxx__xx_xxx___._xx__x__x_xxxx_xx_____x;

public sealed class ResultAccumulator
{
    public IEnumerable<___xxx__x__x____xxxxxx_x> Entries
    {
        get
        {
            foreach (___xxx__x__x____xxxxxx_x s in entries)
            {
                yield return s;
            }
        }
    }

    public IEnumerable<____x_x__xxx__xxx___x_x> FirstRecords
    {
        get
        {
            foreach (____x_x__xxx__xxx___x_x s in firstRecords)
            {
                yield return s;
            }
        }
    }

    public IEnumerable<____x_x__xxx__xxx___x_x> SecondRecords
    {
        get
        {
            foreach (____x_x__xxx__xxx___x_x s in secondRecords)
            {
                yield return s;
            }
        }
    }

    public IEnumerable<_xx_x___x___x____xx_xxx> Notices
    {
        get
        {
            foreach (_xx_x___x___x____xx_xxx s in notices)
            {
                yield return s;
            }
        }
    }

    public bool FirstFlag { get; private set; }

    public bool SecondFlag { get; private set; }

    public bool ThirdFlag { get; private set; }

    public bool FourthFlag { get; private set; }

    public bool FifthFlag { get; private set; }

    public bool SixthFlag { get; private set; }

    public void Merge(ResultAccumulator other)
    {
        entries.AddRange(other.Entries);
        firstRecords.AddRange(other.FirstRecords);
        secondRecords.AddRange(other.SecondRecords);
        notices.AddRange(other.Notices);
        FirstFlag |= other.FirstFlag;
        SecondFlag |= other.SecondFlag;
        ThirdFlag |= other.ThirdFlag;
        FourthFlag |= other.FourthFlag;
        FifthFlag |= other.FifthFlag;
        SixthFlag |= other.SixthFlag;
    }

    public void SetFirstFlag()
    {
        FirstFlag = true;
    }

    public void SetSecondFlag()
    {
        SecondFlag = true;
    }

    public void SetThirdFlag()
    {
        ThirdFlag = true;
    }

    public void SetFourthFlag()
    {
        FourthFlag = true;
    }

    public void SetFifthFlag()
    {
        FifthFlag = true;
    }

    public void SetSixthFlag()
    {
        SixthFlag = true;
    }

    public void AddEntry(___xxx__x__x____xxxxxx_x entry)
    {
        entries.Add(entry);
    }

    public void AddFirstRecord(____x_x__xxx__xxx___x_x record)
    {
        firstRecords.Add(record);
    }

    public void AddSecondRecord(____x_x__xxx__xxx___x_x record)
    {
        secondRecords.Add(record);
    }

    public void AddNotice(_xx_x___x___x____xx_xxx notice)
    {
        notices.Add(notice);
    }

    private readonly List<___xxx__x__x____xxxxxx_x> entries = new List<___xxx__x__x____xxxxxx_x>();

    private readonly List<____x_x__xxx__xxx___x_x> firstRecords = new List<____x_x__xxx__xxx___x_x>();

    private readonly List<____x_x__xxx__xxx___x_x> secondRecords = new List<____x_x__xxx__xxx___x_x>();

    private readonly List<_xx_x___x___x____xx_xxx> notices = new List<_xx_x___x___x____xx_xxx>();
}
