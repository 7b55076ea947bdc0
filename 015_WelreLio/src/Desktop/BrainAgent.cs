/*
 * Holds an AiAssistant reference given at construction and replaceable later.
 */
namespace WelreLio.Desktop;

public class BrainAgent
{
	public AiAssistant Assistant { get; set; }

	public BrainAgent(AiAssistant assistant)
	{
		Assistant = assistant;
	}
}
