// The entity base as this folder's copies of the meta-database entities name it (they derive from it and call its
// model set-up); no file declares it: joined to the client's entity base, whose ConfigureModel their twins call.
global using _Root_WelreLioObject = WelreLio.Client.Database.EntityBase;
