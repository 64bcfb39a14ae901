// The stand-in phone: `dotnet run --project stubs/Device` starts the app and prints its screen,
// then runs one command a line from standard input and prints the screen after each.
var phone = new Device.Phone();
Console.Write(phone.Start());
for (string line; !phone.Ended && (line = Console.ReadLine()) != null;)
    if (line.Trim().Length > 0) Console.Write(phone.Run(line));
