/*
 * Applies one fixed per-item operation to a list of instances, first asking the user how to handle
 * recurring ones when any instance is a recurring instance. The answer either drops recurring
 * items or picks one of three scope values. That scope decides which instances are processed and
 * how the returned count is formed. Each chosen instance goes to a shared per-item call together
 * with the scope, while a percentage is reported through the optional callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xx_xxx_xxxxx_x___x_______.__xxx_xx_x___x_xx__xx___xxxx_;
using static WelreLio._xx_xx_x_x__x__x_x_x__x_.___x_xx___x_xx_x_x__x__._x__xx_____xx_______xx_;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
using static WelreLio._xx_xxx_xxxxx_x___x_______.__xxx_xx_x___x_xx__xx___xxxx_._x_____xxx_x_xxx_xx_x_;

namespace WelreLio._xx__xx___xxxx_x___x____
{
    public partial class _x_x_x_x___xx_____xxxxx
    {
        /// <summary>
        /// Returns a wrapper whose Item is the count from the chosen branch; in the default branch
        /// this differs from the number of per-item calls, because every instance is processed but
        /// each recurring series counts once.
        /// </summary>
        public ___x__x_xx_x_xx_xx___x_._x_x_x_xx_xx_x_x_x___x<int> _x__x___xx_xx____xx___x(___x_xxxx___xx_xxx____x_ service, List<__xxx_xx__x_x__xxxx__x_x._xx_xx_x__x___xx____x_> instances, Action<int> onProgress)
        {
            var result = new ___x__x_xx_x_xx_xx___x_._x_x_x_xx_xx_x_x_x___x<int>();
            int count = 0;
            var includeRecurring = true;

            service._xxxxx_xxx_x_xx_xxxx_x__(_xx_xx__x_xx_x_xx___xx("9\u001D\u001Eî¦ËóñÁß×ú¡««»¸\u0082\u0098´\u008Eeizf", "«0\u00A0ï´èY"), Array.Empty<string>());

            // Default scope, kept when no instance is a recurring instance or when the option in
            // onlyThisOption is picked.
            var calendarType = __xxx_xx__x_x__xxxx__x_x._x______xxx_xxx__x_xxx_.__x_xx_x_xxx_xxxx_xx_x;

            if (instances.Any(x => x.IsRecurringInstance))
            {
                string onlyThisOption = _xxx_xxxx_x____xx_x____.GetText(_xx_xx__x_xx_x_xx___xx("", "(?\r#l\n"), 0, false);
                string thisAndFollowingOption = _xxx_xxxx_x____xx_x____.GetText(_xx_xx__x_xx_x_xx___xx("\u0015!\"31\r\u0005\u0017WÃïïûûÆëÝÔù©¡¸´\u0095\u0080\u009E\u0090»phzoQ", "Î4×f7×0ð"), 0, false);
                string allEventsOption = _xxx_xxxx_x____xx_x____.GetText(_xx_xx__x_xx_x_xx___xx("CwHI_S/-a\u00155\u0005\u0005\u0015\u001CÁëâÁôÆïÇÝÑ²¾", "\u009D/(\"\u0015§aõ"), 0, false);
                string skipOption = _xxx_xxxx_x____xx_x____.GetText(_xx_xx__x_xx_x_xx___xx("ÑåþÿÍÁÁÓ\u0093\u008A¤¼¼", ""), 0, false);

                // The answer is matched by string equality against the same four texts below, so a
                // branch is reached only if its text differs from the earlier ones.
                string choice = ____x__xx_x____xxxxxxx__.__xxx_xx_x___x_xx__xx(_xxx_xxxx_x____xx_x____.GetText(_xx_xx__x_xx_x_xx___xx("", "|fC¨Wû\u000C"), 0, false), _xxx_xxxx_x____xx_x____.GetText(_xx_xx__x_xx_x_xx___xx("¥\u0091mbb|rF\u0004u]S#9=5\u0005$\u0005\u001B\nìüÿÿóÍÌÃÏ¶¢¼¾©\u0089\u009D\u0081\u009Djhwj", ""), 0, false), new string[] { skipOption, onlyThisOption, thisAndFollowingOption, allEventsOption });

                // A null answer is handled like skipOption, so only instances without
                // HasRecurrence remain.
                if (choice == skipOption || choice == null)
                {
                    includeRecurring = false;
                }
                else if (choice == allEventsOption)
                {
                    calendarType = __xxx_xx__x_x__xxxx__x_x._x______xxx_xxx__x_xxx_._xx___x__xx_xx___xx_x_x_;
                }
                else if (choice == thisAndFollowingOption)
                {
                    calendarType = __xxx_xx__x_x__xxxx__x_x._x______xxx_xxx__x_xxx_.___x____xx__x___x_x_xxxx;
                }
            }

            List<__xxx_xx__x_x__xxxx__x_x._xx_xx_x__x___xx____x_> allToUpdate = new();
            if (includeRecurring)
            {
                // For each RecurringEventId, keeps every instance that has no other instance of
                // that series starting strictly earlier; two instances sharing the earliest start
                // are both kept. Example: one series at 9:00 and 10:00 keeps only the 9:00 one.
                if (calendarType == __xxx_xx__x_x__xxxx__x_x._x______xxx_xxx__x_xxx_.___x____xx__x___x_x_xxxx)
                {
                    foreach (__xxx_xx__x_x__xxxx__x_x._xx_xx_x__x___xx____x_ instance in instances)
                    {
                        if (instance.RecurringEventId != null)
                        {
                            if (!instances.Any(other => other.Id != instance.Id && other.RecurringEventId == instance.RecurringEventId && other.LocalStartDateTime < instance.LocalStartDateTime))
                            {
                                allToUpdate.Add(instance);
                            }
                        }
                        else
                        {
                            allToUpdate.Add(instance);
                        }
                    }

                    count = allToUpdate.Count;
                }
                else if (calendarType == __xxx_xx__x_x__xxxx__x_x._x______xxx_xxx__x_xxx_._xx___x__xx_xx___xx_x_x_)
                {
                    // Keeps the first instance met in list order for each RecurringEventId, plus
                    // every instance without one.
                    foreach (__xxx_xx__x_x__xxxx__x_x._xx_xx_x__x___xx____x_ instance in instances)
                    {
                        if (instance.RecurringEventId != null)
                        {
                            if (!allToUpdate.Any(other => other.RecurringEventId == instance.RecurringEventId))
                            {
                                allToUpdate.Add(instance);
                            }
                        }
                        else
                        {
                            allToUpdate.Add(instance);
                        }
                    }

                    count = allToUpdate.Count;
                }
                else
                {
                    // The caller's list itself is used, so every instance is processed;
                    // virtualToUpdate only feeds the count.
                    allToUpdate = instances;

                    List<__xxx_xx__x_x__xxxx__x_x._xx_xx_x__x___xx____x_> virtualToUpdate = new();
                    foreach (__xxx_xx__x_x__xxxx__x_x._xx_xx_x__x___xx____x_ instance in allToUpdate)
                    {
                        if (instance.HasRecurrence && !virtualToUpdate.Any(other => other.RecurringEventId == instance.RecurringEventId))
                        {
                            virtualToUpdate.Add(instance);
                        }
                    }

                    // Each recurring series counts once: three instances of one series plus two
                    // plain ones give 1 + 2 = 3.
                    count = allToUpdate.Where(x => !x.HasRecurrence).ToList().Count + virtualToUpdate.Count;
                }
            }
            else
            {
                // Instances with HasRecurrence are left out of both processing and the count.
                allToUpdate = instances.Where(x => !x.HasRecurrence).ToList();
                count = allToUpdate.Count;
            }

            foreach (__xxx_xx__x_x__xxxx__x_x._xx_xx_x__x___xx____x_ instance in allToUpdate)
            {
                if (instance != null)
                {
                    // Virtual instances are addressed by their series id and local start time,
                    // others by their own Id with no time.
                    if (instance.IsVirtual)
                    {
                        ___xx_xx__x_xxx_x_xx_x__(service, instance.RecurringEventId!.Value, instance.LocalStartDateTime, __xxx_xx__x_x__xxxx__x_x.__xx_xxx_x_xx_x_x.___xx_xxx_xxxxx_x_x__xx_, calendarType);
                    }
                    else
                    {
                        ___xx_xx__x_xxx_x_xx_x__(service, instance.Id, null, __xxx_xx__x_x__xxxx__x_x.__xx_xxx_x_xx_x_x.___xx_xxx_xxxxx_x_x__xx_, calendarType);
                    }
                    // IndexOf returns the first position of the instance, so four distinct items
                    // report 0, 25, 50 and 75; 100 is never reported by this loop.
                    float progress = (float)allToUpdate.IndexOf(instance) / (float)allToUpdate.Count * 100f;
                    onProgress?.Invoke((int)progress);
                }
            }

            result.Item = count;
            return result;
        }
    }
}
