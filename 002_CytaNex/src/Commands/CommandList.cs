/*
 * Keeps commands in one list and filters them by category. Each filter walks the list in order and
 * collects into a new CommandList the commands whose runtime type is, or derives from,
 * ABaseCommand, AComposedCommand, AAdditionalCommand or ADevCommand. The source list stays
 * unchanged, and the results hold the same command objects, not copies.
 */
using System.Collections.Generic;
using CytaNex.Commands.AdditionalCommands;
using CytaNex.Commands.AdditionalCommands.SelfTest;
using CytaNex.Commands.BaseCommands;
using CytaNex.Commands.ComposedCommands;
using CytaNex.Commands.DevCommands;
using CytaNex.Commands.General;

namespace CytaNex.Commands {
    
    
    public class CommandList : List<ACommand> {
        
        /// <summary>
        /// The is check also admits subclasses and skips null entries. An empty list gives an empty
        /// result.
        /// </summary>
        public CommandList GetBaseCommands() {
            CommandList commandList = new CommandList();
            foreach (ACommand command in this) {
                if (command is ABaseCommand) {
                    commandList.Add(command);
                }
            }
            return commandList;
        }
        
        public CommandList GetComposedCommands() {
            CommandList commandList = new CommandList();
            foreach (ACommand command in this) {
                if (command is AComposedCommand) {
                    commandList.Add(command);
                }
            }
            return commandList;
        }
        
        public CommandList GetAdditionalCommands() {
            CommandList commandList = new CommandList();
            foreach (ACommand command in this) {
                if (command is AAdditionalCommand) {
                    commandList.Add(command);
                }
            }
            return commandList;
        }
        
        public CommandList GetDevCommands() {
            CommandList commandList = new CommandList();
            foreach (ACommand command in this) {
                if (command is ADevCommand) {
                    commandList.Add(command);
                }
            }
            return commandList;
        }
    }
}
