/*
 * User profile enums for connection type, gender, education, marital status, ethnicity and sexual
 * orientation, each numbered from 0 in declaration order.
 */
namespace FyberPlugin
{
public enum UserConnection
{
	wifi,
	three_g,
}

public enum UserGender
{
	male, 
	female, 
	other, 
}

public enum UserEducation
{
	/// <summary>
	/// Here other is 0, while in UserGender and UserEthnicity it is the last member.
	/// </summary>
	other, 
	none, 
	high_school, 
	in_college, 
	some_college, 
	associates, 
	bachelors, 
	masters, 
	doctorate, 
}

public enum UserMaritalStatus
{
	single, 
	relationship, 
	married, 
	divorced, 
	engaged, 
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
	other, 
}

public enum UserSexualOrientation
{
	straight, 
	bisexual, 
	gay, 
	unknown, 
}
}; // namespace FyberPlugin
