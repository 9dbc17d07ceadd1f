/*
 * Declares the skill editor's hooks as virtual methods that an override can replace. They cover
 * adding, copying and pasting skills, playback, and start and end events per id for effects,
 * animation, camera, music, hp loss and hits. None of them has any behaviour of its own.
 */
using UnityEngine;

/// <summary>
/// Base of the skill editor component: every hook is empty here and BESkill fills them in.
/// </summary>
public class BESkillC : MonoBehaviour
{
	public virtual void AddSkill() {}
	public virtual void AddSkill(string name) {}
	public virtual void AccSkill(int id) {}
	public virtual void restID() {}
	/// <summary>
	/// The base gives a zero-length array rather than null, so callers can loop over the result
	/// without a check.
	/// </summary>
	public virtual Rect[] GetRectMySkills() { return new Rect[0]; }
	/// <summary>
	/// The base gives null, so callers must handle a missing skill.
	/// </summary>
	public virtual Skill CopySkill(int skillid) { return null; }
	public virtual void PasteSkill(Skill skill, int id) {}
	public virtual void Stop() {}
	public virtual void Play(PlaySkillData Data) {}
	public virtual void Play_GuangHuan(PlaySkillData Data) {}
	public virtual void EffectStart(int id) {}
	public virtual void EffectEnd(int id) {}
	public virtual void AniStart(int id) {}
	public virtual void AniEnd(int id) {}
	public virtual void CameraStart(int id) {}
	public virtual void CameraEnd(int id) {}
	public virtual void MusicStart(int id) {}
	public virtual void MusicEnd(int id) {}
	public virtual void DropHpStart(int id) {}
	public virtual void DropHpEnd(int id) {}
	public virtual void AttackEffectStart(int id) {}
	public virtual void AttackEffectEnd(int id) {}
	public virtual void EnentDestroy(int id) {}
	public virtual void SkillPlayEnd(PlaySkillData attackData) {}
	public virtual void Main() {}
}
