/*
 * Describes one skill record: its ids, kind, hint text, development stage and status. Each static
 * From factory sets the ids that its kind uses and passes the object to AddToSkillLookup, which
 * gives it a new SkillId and fills in the shared fields. IsEqual decides whether a skill matches a
 * set of ids, reading only the ids relevant to the skill's kind.
 */
using System;

namespace WelreLio.Core
{
    public class Skill
    {
        private Skill.DevelopmentStage _developmentLevel;
        public Guid SkillId
        {
            get;
            set;
        }
        public Guid ParentId
        {
            get;
            set;
        }
        public Guid MorphTypeId
        {
            get;
            set;
        }
        public Guid MorphTypeQualifierId
        {
            get;
            set;
        }
        public SkillType Type
        {
            get;
            set;
        }
        public string HintForUse
        {
            get;
            set;
        }
        public int OutputNodeOrdinal
        {
            get;
            set;
        }
        /// <summary>
        /// This property is write-only. The stage is turned into a rank stored in
        /// DevelopmentLevelValue: UnitTested 0, UnderConstruction 1, LocalDevelopment 500,
        /// Committed 2000, Production 3000, and 1 for any value outside the enum.
        /// </summary>
        public Skill.DevelopmentStage DevelopmentLevel
        {
            set
            {
                this._developmentLevel = value;
                int num = 1;
                switch (this._developmentLevel)
                {
                    case Skill.DevelopmentStage.UnitTested:
                        {
                            num = 0;
                            break;
                        }
                    case Skill.DevelopmentStage.UnderConstruction:
                        {
                            num = 1;
                            break;
                        }
                    case Skill.DevelopmentStage.LocalDevelopment:
                        {
                            num = 500;
                            break;
                        }
                    case Skill.DevelopmentStage.Committed:
                        {
                            num = 2000;
                            break;
                        }
                    case Skill.DevelopmentStage.Production:
                        {
                            num = 3000;
                            break;
                        }
                }
                this.DevelopmentLevelValue = num;
            }
        }
        public int DevelopmentLevelValue
        {
            get;
            private set;
        }
        /// <summary>
        /// True only for an ordinal from 0 to 99, so the constructor's -1 keeps a new skill false
        /// until OutputNodeOrdinal is set.
        /// </summary>
        public bool InitialiationSucceeded
        {
            get
            {
                return this.OutputNodeOrdinal > -1 && this.OutputNodeOrdinal < 100;
            }
        }
        public Skill()
        {
            this.OutputNodeOrdinal = -1;
        }
        public SkillStatus Status
        {
            get;
            set;
        }
        public int StateData
        {
            get;
            set;
        }
        public SkillStatus StatusBottleneck
        {
            get;
            set;
        }
        public bool IsEqual(Guid morphTypeId, Guid? parentSkillId, Guid? morphTypeQualifierId, SkillType? type)
        {
            return Skill.IsEqual(this, morphTypeId, parentSkillId, morphTypeQualifierId, type);
        }
        /// <summary>
        /// Sets no ids, because IsEqual matches a Parameters skill without reading any.
        /// </summary>
        public static Skill FromParameters(string inputJSON, Skill.DevelopmentStage developmentLevel, SkillStatus status)
        {
            return Skill.AddToSkillLookup(new Skill        { Type = SkillType.Parameters }, inputJSON, developmentLevel, status);
        }
        public static Skill FromMorphType(string inputJSON, Guid morphTypeId, Skill.DevelopmentStage developmentLevel, SkillStatus status)
        {
            return Skill.AddToSkillLookup(new Skill        {
                MorphTypeId = morphTypeId, 
                Type = SkillType.MorphType
            }, inputJSON, developmentLevel, status);
        }
        /// <summary>
        /// Morph skills need both ids, because IsEqual compares each of them.
        /// </summary>
        public static Skill FromMorph(string inputJSON, Guid morphTypeQualifierId, Guid morphTypeId, Skill.DevelopmentStage developmentLevel, SkillStatus status)
        {
            return Skill.AddToSkillLookup(new Skill
            {
                MorphTypeQualifierId = morphTypeQualifierId,
                MorphTypeId = morphTypeId,
                Type = SkillType.Morph
            }, inputJSON, developmentLevel, status);
        }
        /// <summary>
        /// Action and SubSkill skills set only ParentId, the sole id IsEqual reads for them.
        /// </summary>
        public static Skill FromAction(string inputJSON, Guid parentSkillId, Skill.DevelopmentStage developmentLevel, SkillStatus status)
        {
            return Skill.AddToSkillLookup(new Skill
            {
                ParentId = parentSkillId,
                Type = SkillType.Action
            }, inputJSON, developmentLevel, status);
        }
        public static Skill FromSubSkill(string inputJSON, Guid parentSkillId, Skill.DevelopmentStage developmentLevel, SkillStatus status)
        {
            return Skill.AddToSkillLookup(new Skill
            {
                ParentId = parentSkillId,
                Type = SkillType.SubSkill
            }, inputJSON, developmentLevel, status);
        }
        /// <summary>
        /// Only fills in the common fields and returns the same object; no collection is touched.
        /// Setting DevelopmentLevel here also sets DevelopmentLevelValue, and every call draws a
        /// fresh random SkillId.
        /// </summary>
        private static Skill AddToSkillLookup(Skill newSkill, string inputJSON, Skill.DevelopmentStage developmentLevel, SkillStatus status)
        {
            newSkill.SkillId = Guid.NewGuid();
            newSkill.HintForUse = inputJSON;
            newSkill.DevelopmentLevel = developmentLevel;
            newSkill.Status = status;
            return newSkill;
        }
        /// <summary>
        /// A given type that differs from sk.Type returns false at once. Otherwise a Parameters
        /// skill always matches, Action and SubSkill compare only parentSkillId, Morph compares the
        /// qualifier and morphTypeId, MorphType compares morphTypeId, and any other type gives
        /// false. A null id never equals a Guid, so it fails those checks. For example, an Action
        /// skill with ParentId P matches (anyId, P, null, null) but not (anyId, null, null, null).
        /// A null sk throws NullReferenceException.
        /// </summary>
        public static bool IsEqual(Skill sk, Guid morphTypeId, Guid? parentSkillId, Guid? morphTypeQualifierId, SkillType? type)
        {
            bool result = false;
            if (type.HasValue && sk.Type != type.Value)
            {
                return result;
            }
            if (sk.Type == SkillType.Parameters)
            {
                result = true;
            }
            else
            {
                if (sk.Type == SkillType.Action && parentSkillId == sk.ParentId)
                {
                    result = true;
                    return result;
                }
                if (sk.Type == SkillType.Morph && morphTypeQualifierId == sk.MorphTypeQualifierId && sk.MorphTypeId == morphTypeId)
                {
                    result = true;
                    return result;
                }
                if (sk.Type == SkillType.MorphType && sk.MorphTypeId == morphTypeId)
                {
                    result = true;
                }
                else if (sk.Type == SkillType.SubSkill && parentSkillId == sk.ParentId)
                {
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// The member order fixes the underlying values 0 to 4. The numeric rank comes from the
        /// DevelopmentLevel setter, not from these values.
        /// </summary>
        public enum DevelopmentStage
        {
            UnitTested,
            UnderConstruction,
            LocalDevelopment,
            Committed,
            Production
        }
    }
}
