using System;

using TL = WelreLio.___x_xx_x___xx__x__x;

namespace WelreLio._x_x___xxx_xx___xxx__x_ {
  public class ItemDescriptor {
    #region Constructors
    public ItemDescriptor(_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._____xxx__xxx__x_x_x_x_x category, Guid id, string name, string description, _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x____x_x__xx__x_____xx state) {
      Category = category; Id = id; Name = name; Description = description; State = state;
    }
    #endregion
    #region Public members
    public _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._____xxx__xxx__x_x_x_x_x Category { get; set; }
    public _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x____x_x__xx__x_____xx State { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public Guid Id { get; set; }
    #endregion
  }
}
