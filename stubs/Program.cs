// Stand-in for the ZWCAD command line: loads the plug-in given as the argument and runs the commands typed at it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ZwSoft.ZwCAD.Runtime;

namespace ZwSoft.ZwCAD
{
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			Dictionary<string, MethodInfo> commands = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
			foreach (MethodInfo method in Assembly.LoadFrom(args[0]).GetExportedTypes().SelectMany(t => t.GetMethods()))
			{
				CommandMethodAttribute command = method.GetCustomAttribute<CommandMethodAttribute>();
				if (command != null)
				{
					commands[command.GlobalName] = method;
				}
			}
			while (true)
			{
				Console.Write("\nCommand: ");
				string name = Console.ReadLine()?.Trim();
				if (name == null)
				{
					return;
				}
				if (!commands.TryGetValue(name, out MethodInfo method))
				{
					Console.Write(name.Length == 0 ? "" : "Unknown command \"" + name + "\".");
					continue;
				}
				try
				{
					// A static command runs as it is; an instance command on a new instance of its class.
					method.Invoke(method.IsStatic ? null : Activator.CreateInstance(method.DeclaringType), null);
				}
				catch (TargetInvocationException e)
				{
					Console.Write("\n" + e.InnerException);
				}
			}
		}
	}
}
