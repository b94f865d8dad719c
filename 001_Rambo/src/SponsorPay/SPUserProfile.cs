/*
 * SponsorPay user profile enumerations for connection, education, ethnicity, gender, marital
 * status and sexual orientation. Member names are lower case with underscores, such as three_g,
 * and values are implicit from 0.
 */
namespace SponsorPay
{		
	public enum SPUserConnection
	{
		wifi,
		three_g
	}

	public enum SPUserEducation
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

	public enum SPUserEthnicity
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

	public enum SPUserGender
	{
		male,
		female,
		other
	}

	public enum SPUserMaritalStatus
	{
		single,
		relationship,
		married,
		divorced,
		engaged
	}

	public enum SPUserSexualOrientation
	{
		straight,
		bisexual,
		gay,
		unknown
	}
}
