/*
 * Platform codes under PopType: guest is zero, google one, facebook two.
 */
namespace PopType
{
    public enum PLATFORM 
    {
        guest = 0,
        google,
        facebook,
    }
}
