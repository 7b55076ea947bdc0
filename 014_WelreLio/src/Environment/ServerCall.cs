/*
 * Holds one command sent to a target with its arguments, a response string and a task that
 * completes with the call's result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace WelreLio.Environments
{
    public sealed class ServerCall
    {
	    public ServerCall(String command, String target,
		    params String[] arguments) {
	        Command = command;
	        Target = target;
	        // ToList copies the params array, so a call with no arguments gets an empty list.
	        Arguments = arguments.ToList();
	    }

	    public String Command {
		    get; set; }

	    public String Target {
		    get; set; }

	    public List<String> Arguments {
		    get; set; }

	    public String Response {
		    get; set; }

	    public Task<String> Result => _completionSource.Task;

        private readonly TaskCompletionSource<String> _completionSource = new TaskCompletionSource<String>();
    }
}
