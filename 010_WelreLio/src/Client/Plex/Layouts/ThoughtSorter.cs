using System;
using System.Collections.Generic;
using CalsaVia.Collections;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Sys;

namespace WelreLio.Client.Plex.Layouts
{
    /// <summary>
    /// Provides comparison of thoughts according to the specified <paramref name="SortMethod"/>
    /// parameter, given a thoughttypetree as well as the layout containing the items to be
    /// compared.
    /// </summary>
    public class ThoughtSorter
    {
        /// <summary>
        /// For sorting according to thought type, we need to identify the thought
        /// corresponding to the thought's type (i.e. a thought, which itself is a thought
        /// type).  We get it from the thoughttypetree.  The thought types themselves
        /// can be sorted by type.
        /// </summary>
        protected ThoughtTypeTree thoughtTypeTree;

        protected Layout layout;

        /// <summary>
        /// Sets the sort method for this thought.
        /// </summary>
        public SortMethod SortMethod { get; set; }

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="thoughtSortMethod">The sort method for this thought.
        /// This controls how we compare one thought to another</param>
        /// <param name="thoughtTypeTree">The thoughttypetree, needed for sorting by type</param>
        /// <param name="layout">The parent layout, needed for getting display name for a thought id</param>
        public ThoughtSorter(SortMethod thoughtSortMethod,
            ThoughtTypeTree thoughtTypeTree,
            Layout layout)
        {
            SortMethod = thoughtSortMethod;
            this.thoughtTypeTree = thoughtTypeTree;
            this.layout = layout;
        }
        #endregion

        /// <summary>
        /// Returns a thought comparison object according to the sort method
        /// for this thought (which came from the plex).
        /// </summary>
        /// <returns></returns>
        public Comparison<Thought> GetThoughtSorter()
        {
            switch (SortMethod)
            {
                case SortMethod.ThoughtType:
                    return ThoughtTypeComparison();
                case SortMethod.Created:
                    return ThoughtCreatedComparison();
                case SortMethod.Modified:
                    return ThoughtModifiedComparison();
                case SortMethod.Activated:
                    return ThoughtActivatedComparison();
                case SortMethod.CreatedReverse:
                    return ThoughtCreatedReverseComparison();
                case SortMethod.ModifiedReverse:
                    return ThoughtModifiedReverseComparison();
                case SortMethod.ActivatedReverse:
                    return ThoughtActivatedReverseComparison();
                case SortMethod.ThoughtTypeReverse:
                    return ThoughtTypeReverseComparison();
                case SortMethod.ThoughtNameReverse:
                    return ThoughtNameReverseComparison();
                default:
                    return ThoughtNameComparison();
            }
        }

        /// <summary>
        /// Returns a pair comparison object according to the sort method
        /// for this thought (which came from the plex).
        /// </summary>
        /// <returns></returns>
        public Comparison<KeyValuePair<Thought, T>> GetPairsThoughtSorter<T>()
        {
            switch (SortMethod)
            {
                case SortMethod.ThoughtType:
                    return ThoughtTypeComparisonPairs<T>();
                case SortMethod.Created:
                    return ThoughtCreatedComparisonPairs<T>();
                case SortMethod.Modified:
                    return ThoughtModifiedComparisonPairs<T>();
                case SortMethod.Activated:
                    return ThoughtActivatedComparisonPairs<T>();
                case SortMethod.CreatedReverse:
                    return ThoughtCreatedReverseComparisonPairs<T>();
                case SortMethod.ModifiedReverse:
                    return ThoughtModifiedReverseComparisonPairs<T>();
                case SortMethod.ActivatedReverse:
                    return ThoughtActivatedReverseComparisonPairs<T>();
                case SortMethod.ThoughtTypeReverse:
                    return ThoughtTypeReverseComparisonPairs<T>();
                case SortMethod.ThoughtNameReverse:
                    return ThoughtNameReverseComparisonPairs<T>();
                default:
                    return ThoughtNameComparisonPairs<T>();
            }
        }

        /// <summary>
        /// Returns the sort order for a thought kind.
        /// </summary>
        /// <param name="kind">The kind, e.g. NormalThought</param>
        /// <returns>The sort order for this thought kind.</returns>
        private static int GetKindSortOrder(ThoughtKind kind)
        {
            // Kinds not in this list get -1 from IndexOf, so they sort ahead of normal thoughts.
            // The list is rebuilt on every call, and this runs once per comparison that crosses
            // kinds.
            return new List<ThoughtKind>()
            {
                ThoughtKind.NormalThought, ThoughtKind.ExternalFile, ThoughtKind.Attachment
            }.IndexOf(kind);
        }

        /// <summary>
        /// For comparing two thoughts of different kinds, this returns
        /// a positive value if kind(a)>kind(b), a negative value if kind(b)>kind(a),
        /// and throws an exception if the kinds are the same.
        /// </summary>
        /// <param name="a">The first Thought.</param>
        /// <param name="b">The second Thought</param>
        /// <returns>Positive if a.Kind>b.Kind, negative if b.kind>a.kind.</returns>
        private static int CompareThoughtsByKind(Thought a, Thought b)
        {
            // Every caller checks that the kinds differ before calling here. Calling it with equal
            // kinds always throws.
            if (a.Kind == b.Kind) throw new Exception("Kinds must be different");
            // The result is an index difference, not just -1 or 1. For example ExternalFile (1)
            // against NormalThought (0) gives 1, and Attachment (2) against NormalThought (0)
            // gives 2.
            return GetKindSortOrder(a.Kind) - GetKindSortOrder(b.Kind);
        }

        #region Comparable for Thoughts by Name
        /// <summary>
        /// For sorting thoughts by name.  This can be overriden
        /// to sort by other properties.
        /// </summary>
        /// <returns>A comparison object</returns>
        private Comparison<Thought> ThoughtNameComparison()
        {
            return delegate (Thought a, Thought b)
            {
                return CompareThoughtsByName(a, b);
            };
        }

        /// <summary>
        /// For sorting thoughts by name, but it's a pair, so
        /// we just compare the key.
        /// </summary>
        /// <typeparam name="T">The value part of the pair.</typeparam>
        /// <returns>A comparison object</returns>
        private Comparison<KeyValuePair<Thought, T>> ThoughtNameComparisonPairs<T>()
        {
            return delegate (KeyValuePair<Thought, T> a, KeyValuePair<Thought, T> b)
            {
                return CompareThoughtsByName(a.Key, b.Key);
            };
        }

        /// <summary>
        /// For sorting thoughts by name, but in reverse alphabetical
        /// order.
        /// </summary>
        /// <returns>A comparison object</returns>
        private Comparison<Thought> ThoughtNameReverseComparison()
        {
            return delegate (Thought a, Thought b)
            {
                return CompareThoughtsByName(b, a);
            };
        }

        /// <summary>
        /// For sorting thoughts by name, but it's a pair, so
        /// we just compare the key, and reverse the comparison.
        /// </summary>
        /// <typeparam name="T">The value part of the pair.</typeparam>
        /// <returns>A comparison object</returns>
        private Comparison<KeyValuePair<Thought, T>> ThoughtNameReverseComparisonPairs<T>()
        {
            return delegate (KeyValuePair<Thought, T> a, KeyValuePair<Thought, T> b)
            {
                return CompareThoughtsByName(b.Key, a.Key);
            };
        }

        /// <summary>
        /// Gets a thought name for sorting purposes.  The display name is used
        /// because the underlying thought name may be hidden.  If it does
        /// have a sorting prefix or initial (...), then they result from the
        /// underlying name being remembered, and hnece the display name should be ignored.
        /// It also ignores abbreviation characters. e.g. "(3)  The name" gets
        /// converted to "The name".
        /// </summary>
        /// <param name="t">The thought.</param>
        /// <returns>The name to use for sorting that thought.</returns>
        public string GetThoughtNameForSorting(Thought t)
        {
            // Remember, the Thought.Name is the underlying external name. The display
            // name can be this, or the remembered name.
            string name = t.Name;
            string displayName = layout != null ? layout.DisplayNameForThoughtId(t.Id) : t.CleanedUpName;
            // A name that starts with '(' and has at least four characters counts as prefixed,
            // even when the utility check says it isn't. For such names the underlying name is
            // kept and the display name is ignored.
            bool hasSortingPrefix = Utils.ThoughtNameHasOrderingPrefix(name) || (name.Length >= 4 && name[0] == '(');
            // A null display name, which can come from the layout or from CleanedUpName, leaves
            // the underlying name in place.
            if (displayName != null && !hasSortingPrefix)
            {
                name = displayName;
            }

            // Now we get the abbreviation. e.g. "(13)  Some expression"
            string name2 = name;
            if (name2.StartsWith("("))
            {
                int pos = name2.IndexOf(')');
                // This needs a closing parenthesis after at least one character, and at least four
                // characters in total. For example "(13)  Some expression" gives "Some
                // expression", while "()x" and "(a)" are left unchanged.
                if (pos > 1 && name2.Length >= 4)
                {
                    name2 = name2.Substring(pos + 1).TrimStart();
                    // If nothing follows the parenthesis, for example "(12)", the whole unstripped
                    // name is returned, so the sort key is never empty.
                    if (name2.Length > 0)
                    {
                        return name2;
                    }
                }
            }
            return name;
        }

        /// <summary>
        /// Sorts a list of thoughts by name.
        /// </summary>
        /// <param name="thoughts">The thoughts to be sorted.</param>
        public static void SortThoughtsByName(List<Thought> thoughts)
        {
            // With a null layout, display names fall back to CleanedUpName. With a null type tree
            // this sorter works only for comparing by name.
            ThoughtSorter x = new ThoughtSorter(SortMethod.ThoughtName, null, null);
            thoughts.Sort(x.CompareThoughtsByName);
        }

        /// <summary>
        /// Compares two thoughts to determine if they are the same, e.g.
        /// if they have the same name.  Note that ignoring casing is, well,
        /// done for thought names.
        /// </summary>
        /// <param name="a">The first thought</param>
        /// <param name="b">The second thought</param>
        /// <returns>1 if a>b, -1 if b>a, 0 if they're the same.</returns>
        int CompareThoughtsByName(Thought a, Thought b)
        {
            // A null on either side compares as equal, so sorting does not throw on null entries.
            // However, nulls do not get a consistent position in the list.
            if (a == null || b == null) return 0;

            // If they are of different kinds, then it's easy to compare them.
            if (a.Kind != b.Kind)
            {
                // The kind always sorts ahead of the name. All normal thoughts come before
                // external files, which come before attachments, whatever their names are.
                return CompareThoughtsByKind(a, b);
            }

            string aName = GetThoughtNameForSorting(a);
            string bName = GetThoughtNameForSorting(b);
            int cmp = Utils.NumberCompareString(aName, bName);

            // aName and bName are not identical, so we are done
            if (cmp != 0)
            {
                return cmp;
            }

            // The sorting names are equal, so fall back to the underlying names.
            if (!ReferenceEquals(a, b))
            {
                // Two different thoughts can strip down to the same sorting name. Comparing the
                // raw names keeps their order stable before falling back to the id.
                cmp = Utils.NumberCompareString(a.Name, b.Name);
                if (cmp != 0) return cmp;
            }

            // It's the same name, so fall back to the id.
            return a.Id.CompareTo(b.Id);
        }
        #endregion

        #region Comparable for Thoughts by Type
        /// <summary>
        /// For sorting thoughts by type.
        /// </summary>
        /// <returns>A comparison object.</returns>
        private Comparison<Thought> ThoughtTypeComparison()
        {
            return delegate (Thought a, Thought b)
            {
                return CompareThoughtsByType(a, b);
            };
        }

        /// <summary>
        /// For sorting thoughts by type, after being
        /// paired with a T value.  So we just swap the
        /// key parts for comparison purposes.
        /// </summary>
        /// <typeparam name="T">The type of the paired value.</typeparam>
        /// <returns>A comparison object.</returns>
        private Comparison<KeyValuePair<Thought, T>> ThoughtTypeComparisonPairs<T>()
        {
            return delegate (KeyValuePair<Thought, T> a, KeyValuePair<Thought, T> b)
            {
                return CompareThoughtsByType(a.Key, b.Key);
            };
        }

        /// <summary>
        /// For sorting thoughts by type, in reverse alphabetical order.
        /// </summary>
        /// <returns>A comparison object.</returns>
        private Comparison<Thought> ThoughtTypeReverseComparison()
        {
            return delegate (Thought a, Thought b)
            {
                return CompareThoughtsByType(b, a);
            };
        }

        /// <summary>
        /// For reverse sorting thoughts by type, after being
        /// paired with a T value.  So we just swap the
        /// key parts for comparison purposes, and reverse
        /// the order.
        /// </summary>
        /// <typeparam name="T">The type of the paired value.</typeparam>
        /// <returns>A comparison object.</returns>
        private Comparison<KeyValuePair<Thought, T>> ThoughtTypeReverseComparisonPairs<T>()
        {
            return delegate (KeyValuePair<Thought, T> a, KeyValuePair<Thought, T> b)
            {
                return CompareThoughtsByType(b.Key, a.Key);
            };
        }

        /// <summary>
        /// Compares two thoughts for the basis of type. If the same type,
        /// then names are compared.  Type is not important for things
        /// like attachments and external files.  But type is important for
        /// normal thoughts, and nothings should be treated as normal thoughts.
        /// </summary>
        /// <param name="a">The first thought.</param>
        /// <param name="b">The second thought.</param>
        /// <returns>1 if a>b, -1 if b>a, 0 if they're the same.</returns>
        int CompareThoughtsByType(Thought a, Thought b)
        {
            // If they are of different kinds, then it's easy to compare them.
            if (a.Kind != b.Kind)
            {
                return CompareThoughtsByKind(a, b);
            }

            // Note we have if (a.TypeId == b.TypeId) return CompareThoughtsByName(a, b);
            // but must consider if a.TypeId == null or if b.TypeId == null. In particular,
            // this avoids potential crashes sorting nothings (which should never
            // come up, but may well have remained from earlier versions).
            if (a.TypeId == b.TypeId) return CompareThoughtsByName(a, b);
            // A thought without a type sorts after every typed thought of the same kind. The
            // reverse comparison puts it first instead.
            if (!a.TypeId.HasValue) return 1;
            if (!b.TypeId.HasValue) return -1;

            // It goes a bit deeper for normal thoughts. We need to take the type
            // (a thought in its own right, of course) and compare it.
            Thought aType = thoughtTypeTree.GetItem((Guid)a.TypeId);
            Thought bType = thoughtTypeTree.GetItem((Guid)b.TypeId);
            return CompareThoughtsByName(aType, bType);
        }
        #endregion

        #region Comparable for Thoughts by Date Modified
        /// <summary>
        /// For comparing thoughts by date modified.
        /// </summary>
        /// <returns>Comparison object.</returns>
        private Comparison<Thought> ThoughtModifiedComparison()
        {
            return delegate (Thought a, Thought b)
            {
                return CompareThoughtsByModified(a, b);
            };
        }

        /// <summary>
        /// For sorting thoughts by date modified, after being
        /// paired with a T value.  So we just swap the
        /// key parts for comparison purposes.
        /// </summary>
        /// <typeparam name="T">The type of the paired value.</typeparam>
        /// <returns>A comparison object.</returns>
        private Comparison<KeyValuePair<Thought, T>> ThoughtModifiedComparisonPairs<T>()
        {
            return delegate (KeyValuePair<Thought, T> a, KeyValuePair<Thought, T> b)
            {
                return CompareThoughtsByModified(a.Key, b.Key);
            };
        }

        /// <summary>
        /// For sorting thoughts by date modified, but in reverse
        /// (e.g. most recently modified is first).
        /// </summary>
        /// <returns>A comparison object.</returns>
        private Comparison<Thought> ThoughtModifiedReverseComparison()
        {
            return delegate (Thought a, Thought b)
            {
                return CompareThoughtsByModified(b, a);
            };
        }

        /// <summary>
        /// For reverse sorting thoughts by date modified, after being
        /// paired with a T value.  So we just swap the
        /// key parts for comparison purposes.
        /// </summary>
        /// <typeparam name="T">The type of the paired value.</typeparam>
        /// <returns>A comparison object.</returns>
        private Comparison<KeyValuePair<Thought, T>> ThoughtModifiedReverseComparisonPairs<T>()
        {
            return delegate (KeyValuePair<Thought, T> a, KeyValuePair<Thought, T> b)
            {
                return CompareThoughtsByModified(b.Key, a.Key);
            };
        }

        /// <summary>
        /// For comparing thoughts by date modified.  First by kind, then
        /// date modified.
        /// </summary>
        /// <param name="a">The first thought.</param>
        /// <param name="b">The second thought.</param>
        /// <returns>1 if a>b, -1 if b>a, 0 if they're the same.</returns>
        int CompareThoughtsByModified(Thought a, Thought b)
        {
            if (a.Kind != b.Kind)
            {
                return CompareThoughtsByKind(a, b);
            }

            // The arguments are deliberately swapped, so the "forward" order is newest first. The
            // reverse comparer therefore puts the oldest first, even though its summary says the
            // opposite.
            return b.ModificationDateTime.CompareTo(a.ModificationDateTime);
        }
        #endregion

        #region Comparable for Thoughts by Date Created
        /// <summary>
        /// For comparing thoughts by date creation.
        /// </summary>
        /// <returns>Comparison object.</returns>
        private Comparison<Thought> ThoughtCreatedComparison()
        {
            return delegate (Thought a, Thought b)
            {
                return CompareThoughtsByCreated(a, b);
            };
        }

        /// <summary>
        /// For sorting thoughts by date created, after being
        /// paired with a T value.  So we just swap the
        /// key parts for comparison purposes.
        /// </summary>
        /// <typeparam name="T">The type of the paired value.</typeparam>
        /// <returns>A comparison object.</returns>
        private Comparison<KeyValuePair<Thought, T>> ThoughtCreatedComparisonPairs<T>()
        {
            return delegate (KeyValuePair<Thought, T> a, KeyValuePair<Thought, T> b)
            {
                return CompareThoughtsByCreated(a.Key, b.Key);
            };
        }

        /// <summary>
        /// For sorting thoughts by creation, but in reverse
        /// (e.g. most recently created is first).
        /// </summary>
        /// <returns>A comparison object.</returns>
        private Comparison<Thought> ThoughtCreatedReverseComparison()
        {
            return delegate (Thought a, Thought b)
            {
                return CompareThoughtsByCreated(b, a);
            };
        }

        /// <summary>
        /// For reverse sorting thoughts by date created, after being
        /// paired with a T value.  So we just swap the
        /// key parts for comparison purposes.
        /// </summary>
        /// <typeparam name="T">The type of the paired value.</typeparam>
        /// <returns>A comparison object.</returns>
        private Comparison<KeyValuePair<Thought, T>> ThoughtCreatedReverseComparisonPairs<T>()
        {
            return delegate (KeyValuePair<Thought, T> a, KeyValuePair<Thought, T> b)
            {
                return CompareThoughtsByCreated(b.Key, a.Key);
            };
        }

        /// <summary>
        /// For comparing thoughts by date creation.  First by kind, then
        /// date created.
        /// </summary>
        /// <param name="a">The first thought.</param>
        /// <param name="b">The second thought.</param>
        /// <returns>1 if a>b, -1 if b>a, 0 if they're the same.</returns>
        int CompareThoughtsByCreated(Thought a, Thought b)
        {
            if (a.Kind != b.Kind)
            {
                return CompareThoughtsByKind(a, b);
            }

            // As with modification, the forward order puts the most recently created thought
            // first, and the reverse order puts the oldest first.
            return b.CreationDateTime.CompareTo(a.CreationDateTime);
        }
        #endregion

        #region Comparable for Thoughts by Date Activated
        /// <summary>
        /// For comparing thoughts by date activated.
        /// </summary>
        /// <returns>Comparison object.</returns>
        private Comparison<Thought> ThoughtActivatedComparison()
        {
            return delegate (Thought a, Thought b)
            {
                return CompareThoughtsByActivated(a, b);
            };
        }

        /// <summary>
        /// For sorting thoughts by date activated, after being
        /// paired with a T value.  So we just swap the
        /// key parts for comparison purposes.
        /// </summary>
        /// <typeparam name="T">The type of the paired value.</typeparam>
        /// <returns>A comparison object.</returns>
        private Comparison<KeyValuePair<Thought, T>> ThoughtActivatedComparisonPairs<T>()
        {
            return delegate (KeyValuePair<Thought, T> a, KeyValuePair<Thought, T> b)
            {
                return CompareThoughtsByActivated(a.Key, b.Key);
            };
        }

        /// <summary>
        /// For sorting thoughts by activation, but in reverse
        /// (e.g. most recently activated is first).
        /// </summary>
        /// <returns>A comparison object.</returns>
        private Comparison<Thought> ThoughtActivatedReverseComparison()
        {
            return delegate (Thought a, Thought b)
            {
                return CompareThoughtsByActivated(b, a);
            };
        }

        /// <summary>
        /// For reverse sorting thoughts by date activated, after being
        /// paired with a T value.  So we just swap the
        /// key parts for comparison purposes.
        /// </summary>
        /// <typeparam name="T">The type of the paired value.</typeparam>
        /// <returns>A comparison object.</returns>
        private Comparison<KeyValuePair<Thought, T>> ThoughtActivatedReverseComparisonPairs<T>()
        {
            return delegate (KeyValuePair<Thought, T> a, KeyValuePair<Thought, T> b)
            {
                return CompareThoughtsByActivated(b.Key, a.Key);
            };
        }

        /// <summary>
        /// For comparing thoughts by date activated.  First by kind, then
        /// date activated, falling back to date modified.
        /// </summary>
        /// <param name="a">The first thought.</param>
        /// <param name="b">The second thought.</param>
        /// <returns>1 if a>b, -1 if b>a, 0 if they're the same.</returns>
        int CompareThoughtsByActivated(Thought a, Thought b)
        {
            if (a.Kind != b.Kind)
            {
                return CompareThoughtsByKind(a, b);
            }

            // When both thoughts have activation dates, the newer one comes first in the forward
            // order.
            if (b.ActivationDateTime != null && a.ActivationDateTime != null)
                return b.ActivationDateTime.Value.CompareTo(a.ActivationDateTime.Value);

            // If both have null activation dates return the comparison by modified date.
            if (b.ActivationDateTime == null && a.ActivationDateTime == null)
                return b.ModificationDateTime.CompareTo(a.ModificationDateTime);

            // Otherwise, if B had the activationDateTime but A didn't, return 1
            // (i.e. B goes ahead of A). Otherwise, return -1 (i.e. A goes ahead of B).
            return b.ActivationDateTime != null ? 1 : -1;
        }
        #endregion
    }
}
