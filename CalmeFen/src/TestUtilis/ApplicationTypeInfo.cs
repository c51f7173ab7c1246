namespace CalmeFen.TestUtilis
{
    /// <summary>
    /// Holds two flags that select the mode the utility runs in; both default to false.
    /// </summary>
    public class ApplicationTypeInfo
    {
        //Generally data is shared by below variables
        public bool Factory_Verification;
        public bool HW_TestUtil;
    }
}
