/*
 * Application mode: None is 0, then factory and hardware verification.
 */
namespace CalmeFen.TestUtilis
{
    public enum ApplicationType
    {
        None,
        Factory_Verification, // 工厂
        HW_Verification // 硬件
    }
}
