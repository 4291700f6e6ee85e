/*
 * Service type registered with no members of its own.
 */
using GameUtilities.Communication.Services.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Services
{
	public class SpellExecutionService : IService
	{
	}
}
