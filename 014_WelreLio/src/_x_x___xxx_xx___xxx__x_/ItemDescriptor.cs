/*
 * Plain data holder for one entry: category, state, name, description and id. The constructor sets
 * all five, and each property can be changed afterwards.
 */
using System;

using TL = WelreLio.___x_xx_x___xx__x__x;

namespace WelreLio._x_x___xxx_xx___xxx__x_ {
  public class ItemDescriptor {
    #region Constructors
    public ItemDescriptor(WelreLio.Common.EntryType category, Guid id, string name, string description, WelreLio.Common.EntryState state) {
      Category = category; Id = id; Name = name; Description = description; State = state;
    }
    #endregion
    #region Public members
    public WelreLio.Common.EntryType Category { get; set; }
    public WelreLio.Common.EntryState State { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public Guid Id { get; set; }
    #endregion
  }
}
