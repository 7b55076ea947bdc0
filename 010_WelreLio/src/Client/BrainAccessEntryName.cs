// Join: the brain access entry stands in seven copies; the built one (brain, accessor and access type, as the
// client's message handlers fill it) is the one the client's files name by its simple name through usings that
// no file fills.
global using BrainAccessEntry = WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.BrainAccessEntry;
