using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x

{

    public partial class ___xxxx_xxxxxxx_x_xxxx_
    {
        private bool __x_xxxx_x_xx_x______xxx(_xxx____xx_____xx___x_ database, _____xxxxx______xx_x___ thought)
        {
            if (thought.Kind != _xx_xx_x__xx_x__xx_xx__x.Type && thought.Kind != _xx_xx_x__xx_x__xx_xx__x.Tag)
            {
                throw new Exception($"{_xx_xx_xxxxxx_xxx___x("", "¡\u001EçÐ?\u0004o¢cyÕ[*È ")}{thought.Kind}");
            }

            HashSet<Guid> visited = new HashSet<Guid>();
            return ___x___xxx___xx_xxx_xx_(database, thought.Id, thought.Id, visited, thought.Kind);
        }

        /// <summary>
        /// Cascade down all the children of any type of Thought
        /// </summary>
        private bool ___x___xxx___xx_xxx_xx_(_xxx____xx_____xx___x_ database, Guid targetId, Guid parentId, HashSet<Guid> visited, _xx_xx_x__xx_x__xx_xx__x kind)
        {
            switch (kind)
            {
                case _xx_xx_x__xx_x__xx_xx__x.Type:
                case _xx_xx_x__xx_x__xx_xx__x.Tag:

                    {
                        visited.Add(parentId);
                        _x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<HashSet<Guid>> childrenResult = _xxxxxxxxx__x_______x__(database, parentId, false, true, false);
                        if (!childrenResult._xxx__xx__x____x_x_())
                        {
                            _xx____xx________xxxx__._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage($"{_xx_xx_xxxxxx_xxx___x("Fm{DxHJF\\$\u0013&:)\u0004\u0002\u00051\u001Bõ\u00ADòúËÅÕÓ\u009E££¡ú", "")}{parentId}{_xx_xx_xxxxxx_xxx___x("O[]íìüöÒÎÀÒ\u009C¢¤µø¾\u0095\u009E\u0081\u0096jdv8qIY\\R,.p>-E\u0018\u001B\u001Fóí¡¶ÉÌÂÁ\u0099³¯¡\u00A0°\u0087Ê\u009F\u0097t'ftlSO_\u0016", "æns¦×êÜÄ")}"));

                            return false;
                        }

                        HashSet<Guid> children = childrenResult.Item;

                        //No Children
                        if (children.Count == 0)
                        {
                            return false;
                        }

                        //Found our Target
                        if (children.Contains(targetId))
                        {
                            return true;
                        }

                        foreach (Guid childId in children)
                        {
                            //If it has already been added, we don't want to do it again.
                            if (!visited.Contains(childId))
                            {
                                if (___x___xxx___xx_xxx_xx_(database, targetId, childId, visited, kind))
                                {
                                    return true;
                                }
                            }
                        }

                        return false;
                    }
            }
            throw new Exception($"{_xx_xx_xxxxxx_xxx___x("", "Cþ3íÀyn\u001Fbü")}{kind}");
        }

        public _x_xxx_x_x_x__xx_xx__xx_._x_x___x__x__xxxxx___xxx _x____xxx__xx_x_x__xx_(__x_xx_x__x_xx_x__x__xx_ session, Guid thoughtId, DateTime activationDateTime)
        {
            _x_xxx_x_x_x__xx_xx__xx_._x_x___x__x__xxxxx___xxx result = __xxxx_x_xx_xx__xxx__xxx(session, thoughtId);
            if (!result._xxx__xx__x____x_x_()) return result;

            _____xxxxx______xx_x___ thought = result.Thought;

            thought.ActivationDateTime = activationDateTime;
            try
            {
                session.__x_x_______x_xxxx__x_x._x_xxxxx___x___x_xxxxx_<_____xxxxx______xx_x___>(thought, commitSave: false, updateAccessDateTime: false);
                return _x_xxx_x_x_x__xx_xx__xx_._x_x___x__x__xxxxx___xxx.___xx___x____x_xx___x_xx(thought);
            }
            catch (Exception ex)
            {
                _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("u%a", "ù~÷\u009D¦ú¥ôÅdµp"), ex));

                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
            }
            return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._x_x___x__x__xxxxx___xxx>.___xxxx__x____x_x__xxx();
        }

        public _x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x _x__xx_x_x___x_xx_xxx_x(__x_xx_x__x_xx_x__x__xx_ session, List<Guid> thoughtIds, int accessType)
        {
            if (!session.___xx__x_xxxx____xx_xx.__xxxxxxxxxx_x__x_xxxx_x)
            {
                return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>._x_x__xxx_xxx_xxx_x__xxx();
            }

            _x_xxx_x_x_x__xx_xx__xx_.___xx_____x__x___x_xxx_x loadResult = ___x__xx_x_xx_x_x__x_x__(session.___xx__x_xxxx____xx_xx, new HashSet<Guid>(thoughtIds), true);

            if (!loadResult._xxx__xx__x____x_x_())
            {
                return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>.___xxxx__x____x_x__xxx(loadResult.Errors);
            }

            IEnumerable<_____xxxxx______xx_x___> thoughts = loadResult.Thoughts.Where(candidate => !candidate.ACType.Equals(accessType));

            switch (thoughts.Count())
            {
                case 0:
                    return _x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x.___x_____xxxxx___x_x_x_x(null);
                case 1:

                    //Single Updated... Keep the Label
                    session._xxx__x_x_xxxx___xxxxx_x(_xx_xx_xxxxxx_xxx___x("", "WmðëýIÁ"),
                        new String[] { thoughts.ElementAt(0).Name, _xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx_xxxxxx_xxx___x("", "]TÅFÑ\u009AØËok\u009C"), accessType, false) });
                    break;
                default:
                    //Multiple Updated... no label
                    session._xxx__x_x_xxxx___xxxxx_x(_xx_xx_xxxxxx_xxx___x("-\u0011ââºÈÇÝãÒÒ\u00A0¯§³\u008E\u0086®\u0095\u009E`\u007F`NXXJ", "¯!ñµ¸IË"),
                        new String[] { _xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx_xxxxxx_xxx___x("", "¡1\u001CÉæü3\u009B®i"), accessType, false) });
                    break;
            }

            try
            {
                foreach (_____xxxxx______xx_x___ thought in thoughts)
                {
                    session.__x__xxx__x_x_xx_x_xxxxx._x___x___xxx_x_x___x_xxx._xx_x_x_x___x___x_x_xx_x(
                _x____xxxx_x_x____xxxx_x.____xx_________xx_x_x___.__xx_x__x___xxxx_____xx_(thought.Id));

                    session.__x__xxx__x_x_xx_x_xxxxx._xx_x_____x_x__x_x_xxx_<_____xxxxx______xx_x___>(thought, _xxxx_xx__xxx_x_xxx_xxxx.Update);
                    int previousAccessType = thought.ACType;
                    thought.ACType = accessType;
                    session.__x_x_______x_xxxx__x_x._x_xxxxx___x___x_xxxxx_<_____xxxxx______xx_x___>(thought, commitSave: true, updateAccessDateTime: false);

                    _xxxxxxxxx_xx_x_x_x_x_xx(session, (__xx_xx_______x___xxx___)thought, _xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx.ChangedThoughtAccessType,
                                            previousAccessType.ToString(), accessType.ToString());

                    session.__x__xxx__x_x_xx_x_xxxxx.____xx_xx___x__xxxx__xx_<_____xxxxx______xx_x___>(thought, _xxxx_xx__xxx_x_xxx_xxxx.Update);
                }

                session.___x___x_x_x____x_xx__x._x__xxx___xx_x__x____xx(thoughtIds.ToArray());

                return _x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x.___x_____xxxxx___x_x_x_x(null);
            }
            catch (Exception ex)
            {
                _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("\u0095Å\u0081", "ëf\u001A\u0082Õ\u0012ùëêü¶«§"), ex));

                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
            }
            return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>.___xxxx__x____x_x__xxx();
        }

        public _x_xxx_x_x_x__xx_xx__xx_._x_x___x__x__xxxxx___xxx _x_x_____xx____x____xxx_(__x_xx_x__x_xx_x__x__xx_ session, Guid thoughtId, string label)
        {
            if (!session.___xx__x_xxxx____xx_xx.__xxxxxxxxxx_x__x_xxxx_x)
            {
                return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._x_x___x__x__xxxxx___xxx>._x_x__xxx_xxx_xxx_x__xxx();
            }

            _x_xxx_x_x_x__xx_xx__xx_._x_x___x__x__xxxxx___xxx result = __xxxx_x_xx_xx__xxx__xxx(session, thoughtId);
            if (!result._xxx__xx__x____x_x_())
            {
                return result;
            }

            _____xxxxx______xx_x___ thought = result.Thought;

            label = _____x_xx___x_xx__xxx_xx._x__xxxx_____x__x____xx_(label);

            //Don't Update it if we don't need to...
            if (thought.Label != null && thought.Label.Equals(label))
            {
                return _x_xxx_x_x_x__xx_xx__xx_._x_x___x__x__xxxxx___xxx.___xx___x____x_xx___x_xx(thought);
            }

            session._xxx__x_x_xxxx___xxxxx_x(_xx_xx_xxxxxx_xxx___x("", "?Gû\u0018ø\u0018"), Array.Empty<String>());

            session.__x__xxx__x_x_xx_x_xxxxx._x___x___xxx_x_x___x_xxx._xx_x_x_x___x___x_x_xx_x(
                _x____xxxx_x_x____xxxx_x.____xx_________xx_x_x___.__xx_x__x___xxxx_____xx_(thought.Id));

            session.__x__xxx__x_x_xx_x_xxxxx._xx_x_____x_x__x_x_xxx_<_____xxxxx______xx_x___>(thought, _xxxx_xx__xxx_x_xxx_xxxx.Update);

            //Save it for an Update Report;
            String previousLabel = thought.Label;

            //Update it to the new label
            if (String.IsNullOrEmpty(label))
            {
                thought.Label = null;
            }
            else
            {
                thought.Label = label;
            }

            try
            {
                session.__x_x_______x_xxxx__x_x._x_xxxxx___x___x_xxxxx_<_____xxxxx______xx_x___>(thought, commitSave: true, updateAccessDateTime: false);


                _xxxxxxxxx_xx_x_x_x_x_xx(session, (__xx_xx_______x___xxx___)thought, _xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx.ChangedLabel, previousLabel, thought.Label);



                session.__x__xxx__x_x_xx_x_xxxxx.____xx_xx___x__xxxx__xx_<_____xxxxx______xx_x___>(thought, _xxxx_xx__xxx_x_xxx_xxxx.Update);




                session.___x___x_x_x____x_xx__x._x__xxx___xx_x__x____xx(new Guid[] { thoughtId });

                return _x_xxx_x_x_x__xx_xx__xx_._x_x___x__x__xxxxx___xxx.___xx___x____x_xx___x_xx(thought);
            }
            catch (Exception ex)
            {
                _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("x:l", ""), ex));

                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
            }
            return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._x_x___x__x__xxxxx___xxx>.___xxxx__x____x_x__xxx();
        }
    }
}
