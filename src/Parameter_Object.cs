/*
 * Holds one parameter as a numeric ID, a description and a value text; the parameterless
 * constructor leaves the ID at 0 and both texts null.
 */
namespace BLE_Server
{
    public class Parameter_Object
    {
        public string Parameter_Description;
        public string Parameter_Value;
        public ushort Parameter_ID;
        public Parameter_Object() { }

        public Parameter_Object(ushort Parameter_ID, string Parameter_Description, string Parameter_Value)
        {
            this.Parameter_ID = Parameter_ID;
            this.Parameter_Description = Parameter_Description;
            this.Parameter_Value = Parameter_Value;
        }
    }
}
