/*
 * Two gender values, Male and Female, for use by models.
 */
namespace MELROREN.Models
{
    public enum Gender
    {
        Male, Female
    }
}
