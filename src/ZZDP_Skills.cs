using System.Collections.Generic;

public class ZZDP_Skills
{
	/// <summary>Three slots; an empty one is null.</summary>
	public List<ZZDP_Skill> ActiveSkills = new List<ZZDP_Skill> { null, null, null };

	/// <summary>A skill is available when it stands in one of the active slots.</summary>
	public bool IsSkillAvailable(ZZDP_Skill _skill)
	{
		return ActiveSkills.Exists(skill => skill != null && skill.Name == _skill.Name);
	}
}

public class ZZDP_Skill
{
	public string Name;

	public ZZDP_Skill(string _name)
	{
		Name = _name;
	}
}
