// Stand-in for the game's retailer web service: one retailer's password, kept in memory.
using Microsoft.AspNetCore.Builder;

var app = WebApplication.Create(args);
string password = args.Length > 0 ? args[0] : "retailer";

app.MapGet("/Retailer/ChangePassword", (string oldPassword, string newPassword) =>
{
    lock (app)
    {
        if (oldPassword != password)
        {
            return new { Status = false, Message = "The old password is wrong." };
        }
        password = newPassword;
        return new { Status = true, Message = "Your password has been changed." };
    }
});

app.Run(app.Configuration["urls"] ?? "http://localhost:5080");
