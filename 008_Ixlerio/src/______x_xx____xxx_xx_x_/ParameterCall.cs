/*
 * Holds one parameter passed from a caller to a callee, with the parameter's name and a reference
 * to it; every field is readonly, so it is set once by the constructor.
 */
using Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_;

namespace Ixlerio.______x_xx____xxx_xx_x_
{
    public class ParameterCall
    {
        public readonly _xxx_________x_x____xxx_ Caller; //caller neuron
        public readonly _xxx_________x_x____xxx_ Callee; //callee neuron
        public readonly object ParameterReference; //a reference to the parameter
        public readonly string ParameterName; //the parameter name

        /// <summary>
        /// Takes the name before the reference, the reverse of the field order, so positional calls
        /// must pass them in this order.
        /// </summary>
        public ParameterCall(_xxx_________x_x____xxx_ caller, _xxx_________x_x____xxx_ callee, string parameterName, object parameterReference)
        {
            Caller = caller;
            Callee = callee;
            ParameterName = parameterName;
            ParameterReference = parameterReference;
        }
    }
}
