/*
 * The example: saves each argument as a note, then prints every stored note with its id.
 */
#:package Microsoft.Extensions.Configuration.EnvironmentVariables@9.0.0
#:property PublishAot=false
#:project ../src
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Sysato.GraphQLServer;
using Sysato.GraphQLServer.EntityFramework;
using Sysato.GraphQLServer.ServiceCollection;

// Environment variables become configuration keys with "__" read as ":", so a variable named
// notes__entityframework__mysql__connectionString reaches the extension as
// entityframework:mysql:connectionString under this section.
var section = new ConfigurationBuilder().AddEnvironmentVariables().Build().GetSection("notes");
var services = new SysatoGraphQLServerModuleBuilder(new ServiceCollection(), section)
    .AddEntityFrameworkProvider<NotesContext>().Services.BuildServiceProvider();
// The context is scoped, so it is resolved inside a scope and disposed once its changes are saved.
using (var scope = services.CreateScope())
{
    var context = scope.ServiceProvider.GetRequiredService<NotesContext>();
    context.Database.EnsureCreated();
    // With no arguments nothing is added and SaveChanges writes nothing, but notes stored earlier
    // still print.
    context.Notes.AddRange(args.Select(text => new Note { Text = text }));
    context.SaveChanges();
}
using var notes = services.GetRequiredService<IDbContextFactory<NotesContext>>().CreateDbContext();
// Id is the key by convention, so the database fills it in on save.
foreach (var note in notes.Notes.OrderBy(n => n.Id))
    Console.WriteLine($"{note.Id}: {note.Text}");

public class Note
{
    public int Id { get; set; }
    public string Text { get; set; } = "";
}

public class NoteConfiguration : IEntityTypeConfiguration<Note>
{
    /// <summary>
    /// Without this configuration the table would be named after the Notes property.
    /// </summary>
    public void Configure(EntityTypeBuilder<Note> builder) => builder.ToTable("note");
}

public class NotesContext(DbContextOptions options) : AppDbContextReadonly(options)
{
    public DbSet<Note> Notes => Set<Note>();
}
