/*
 * Targeting enums for a user's gender, education, ethnicity, marital status, connection type and
 * sexual orientation, all with lowercase member names.
 */
namespace FyberPlugin
{
    /// <summary>
    /// Separate from AnalyticsPack.UserGender: here male is 0 and there is no None member.
    /// </summary>
    public enum UserGender
    {
        male,
        female,
        other
    }

    public enum UserEducation
    {
        other,
        none,
        high_school,
        in_college,
        some_college,
        associates,
        bachelors,
        masters,
        doctorate
    }

    public enum UserEthnicity
    {
        asian,
        black,
        hispanic,
        indian,
        middle_eastern,
        native_american,
        pacific_islander,
        white,
        other
    }

    public enum UserMaritalStatus
    {
        /// <summary>
        /// single is implicitly 0, so the explicit values 1 to 4 continue one sequence.
        /// </summary>
        single,
        relationship = 1,
        married = 2,
        divorced = 3,
        engaged = 4
    }

    public enum UserConnection
    {
        wifi,
        three_g
    }

    public enum UserSexualOrientation
    {
        straight,
        bisexual,
        gay,
        unknown
    }
}
