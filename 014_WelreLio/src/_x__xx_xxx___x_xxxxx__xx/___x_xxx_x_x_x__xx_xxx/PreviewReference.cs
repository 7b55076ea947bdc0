/*
 * Builds entity identities that also record the entity type they came from and a thought kind.
 * Each factory fixes that type, and only FromEntry carries a real kind, taken from the entry.
 * Include and Exclude return the same instance so calls can be chained.
 */
using System;
using CoreFx.System;
using WelreLio;
using WelreLio._x__xx__x______x__x__x;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;

#nullable enable

namespace WelreLio._x__xx_xxx___x_xxxxx__xx.___x_xxx_x_x_x__xx_xxx{public
 sealed class PreviewReference :WelreLio.Core.References.EntityIdentity{public WelreLio.Core.Model.ThoughtKind
 Kind{get;}public WelreLio.Core.Model.EntityType Origin{get;}
 public static PreviewReference CreateForPrimary(Guid
 id)=>new(id,WelreLio.Core.Model.EntityType.
 Link,WelreLio.Core.Model.ThoughtKind.Undefined);public static PreviewReference
 CreateForSecondary(Guid id)=>new(id
 ,WelreLio.Core.Model.EntityType.Attachment,WelreLio.Core.Model.ThoughtKind.Undefined);public static
 PreviewReference CreateForTertiary(Guid id
 )=>new(id,WelreLio.Core.Model.EntityType.Brain,
 WelreLio.Core.Model.ThoughtKind.Undefined);public static PreviewReference FromEntry(
 WelreLio.Core.Model.Thought entry)=>new(entry.Id
 ,WelreLio.Core.Model.EntityType.Thought,entry.Kind);
 /// <summary>
 /// With no access modifier the constructor is private, so instances come only from the factories
 /// above; the id goes to the base identity.
 /// </summary>
 PreviewReference(Guid id,WelreLio.Core.Model.EntityType
 origin,WelreLio.Core.Model.ThoughtKind kind):base(
 id){Origin=origin;
 Kind=kind;}public PreviewReference
 Include(){base.Include();return this;}
 public PreviewReference Exclude(){base.Exclude();
 return this;}}}
